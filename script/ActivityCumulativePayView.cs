namespace SLGLibrary
{
    /// <summary>Cumulative top-up: one tier per gem total topped up; a reached tier claims (26,4){gold}.</summary>
    public class ActivityCumulativePayView : ActivityPayTierView
    {
        public ActivityCumulativePayView(global::ActivityCumulativePayView view) : base(view, "CumulativePayCallBack", "GetCumulativePayAwardCallBack", 1)
        {
        }

        protected override void Open()
        {
            mModel.OpenAccPayRewardView();
        }

        protected override void ClaimTier(int gold)
        {
            mModel.RequestAccPayReward(gold);
        }
    }
}
