/*
 * Renders one temple ranking row of order, nickname and count from a RankingValue.
 */
using UnityEngine;

public class UIFamilyTempleRankItemRenderer : UIItemRenderer
{
    private UILabel rank;

    private UILabel mLblName;

    private UILabel num;

    private UISprite mSprBack;

    protected override void Start()
    {
        this.rank = UnityHelper.GetLabel(base.transform, "Rank");
        this.mLblName = UnityHelper.GetLabel(base.transform, "Name");
        this.num = UnityHelper.GetLabel(base.transform, "Num");
        this.mSprBack = UnityHelper.GetSprite(base.transform, "BackGround");
        base.Start();
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindRV = mData as RankingValue;
            this.rank.text = bindRV.Order.ToString();
            this.mLblName.text = bindRV.Nickname;
            this.num.text = bindRV.Num.ToString();
            // The stripe follows rank order, not list position: odd orders show the background, so
            // order 3 is shaded and order 4 is plain.
            if (bindRV.Order % 2 == 0)
            {
                this.mSprBack.gameObject.SetActive(false);
            }
            else
            {
                this.mSprBack.gameObject.SetActive(true);
            }
        }
    }
}
