/*
 * Renders one ranking row of order, nickname and count from a RankingValue. The stripe follows the
 * rank order rather than the list index.
 */
using UnityEngine;

public class UIFamilyTaskRankItemRenderer : UIItemRenderer
{
    private UILabel mLblRank;

    private UILabel mLblName;

    private UILabel mLblNum;

    private UISprite mSprBack;

    protected override void Start()
    {
        this.mLblRank = UnityHelper.GetLabel(base.transform, "Rank");
        this.mLblName = UnityHelper.GetLabel(base.transform, "Name");
        this.mLblNum = UnityHelper.GetLabel(base.transform, "Num");
        this.mSprBack = UnityHelper.GetSprite(base.transform, "BackGround");
        base.Start();
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindRV = mData as RankingValue;
            this.mLblRank.text = bindRV.Order.ToString();
            this.mLblName.text = bindRV.Nickname;
            this.mLblNum.text = bindRV.Num.ToString();
            // Even orders show the background here, the opposite of the temple rank row: order 2
            // is shaded and order 1 is not.
            if (bindRV.Order % 2 == 0)
            {
                this.mSprBack.gameObject.SetActive(true);
            }
            else
            {
                this.mSprBack.gameObject.SetActive(false);
            }
        }
    }
}
