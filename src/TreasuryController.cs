public class TreasuryController : Window
{
    protected override void OnDestroy()
    {
        CallMethod("OnDestroy");
    }
}
