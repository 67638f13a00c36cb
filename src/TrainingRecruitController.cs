public class TrainingRecruitController : Script
{
    private void OnDestroy()
    {
        CallMethod("OnDestroy");
    }
}
