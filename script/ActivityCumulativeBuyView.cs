namespace SLGLibrary
{
    /// <summary>Cumulative spending: one tier per gem total spent; a reached tier claims (26,6){gold}.</summary>
    public class ActivityCumulativeBuyView : ActivityPayTierView
    {
        public ActivityCumulativeBuyView(global::ActivityCumulativeBuyView view) : base(view, "GetCumulativeCostAwardCallBack", "GetCumulativeCostAward", 2)
        {
        }

        protected override void Open()
        {
            mModel.RequestOpenPayAccView();
        }

        protected override void ClaimTier(int gold)
        {
            mModel.RequstGetHasAcc(gold);
        }
    }
}
