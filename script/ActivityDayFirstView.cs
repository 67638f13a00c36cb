namespace SLGLibrary
{
    /// <summary>The day's first top-up: one tier per amount; a reached tier claims (26,16){gold}.</summary>
    public class ActivityDayFirstView : ActivityPayTierView
    {
        public ActivityDayFirstView(global::ActivityDayFirstView view) : base(view, "OpenDayFirst", "GetDayFirst", 1)
        {
        }

        protected override void Open()
        {
            mModel.RequstOpenDayFirst();
        }

        protected override void ClaimTier(int gold)
        {
            mModel.GetDayFirstAward(gold);
        }
    }
}
