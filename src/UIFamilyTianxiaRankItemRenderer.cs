/*
 * Shows one family in a ranking list from a FamilyTianxiaRankData: a tier label derived from its
 * rank, the family name, its three-part emblem, and a background on odd ranks.
 */
using System;

public class UIFamilyTianxiaRankItemRenderer : UIItemRenderer
{
    private UILabel mLblRank;
    private UILabel mLblName;
    private UISprite mSprIcon1;
    private UISprite mSprIcon2;
    private UISprite mSprIcon3;
    private UISprite mSprback;

    protected override void Start()
    {

        mLblRank = UnityHelper.GetLabel(transform, "Rank");
        mLblName = UnityHelper.GetLabel(transform, "Name");
        mSprIcon1 = UnityHelper.GetSprite(transform, "Icon/icon1");
        mSprIcon2 = UnityHelper.GetSprite(transform, "Icon/icon2");
        mSprIcon3 = UnityHelper.GetSprite(transform, "Icon/icon3");
        mSprback = UnityHelper.GetSprite(transform, "BackGround");
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            FamilyTianxiaRankData data = mData as FamilyTianxiaRankData;

            // Ranks 1 and 2 show their own number, 3 and 4 share "Top.4", and 5 to 8 share
            // "Top.8". Every other rank, including 0 or anything above 8, shows "Top.16", so rank
            // 6 reads "Top.8".
            if (data.rank == 1 || data.rank == 2)
            {
                mLblRank.text = "Top." + data.rank.ToString();
            }
            else if (data.rank == 3 || data.rank == 4)
            {
                mLblRank.text = "Top.4";
            }
            else if(data.rank>4&&data.rank<=8)
            {
                mLblRank.text = "Top.8";
            }
            else
            {
                mLblRank.text = "Top.16";
            }

            mLblName.text = data.value.Family_name;

            // The emblem string must split into exactly three comma-separated parts: "4,4,9"
            // becomes "1_4", "2_4" and "3_9". Any other count blanks all three icons.
            string[] sprIcon = data.value.Family_huId.Split(',');
            if (sprIcon.Length == 3)
            {
                mSprIcon1.spriteName = "1_"+sprIcon[0];
                mSprIcon2.spriteName = "2_"+sprIcon[1];
                mSprIcon3.spriteName = "3_"+sprIcon[2];
            }
            else
            {
                mSprIcon1.spriteName = mSprIcon3.spriteName = mSprIcon2.spriteName = string.Empty;

            }

            // Odd ranks show the background and even ranks hide it.
            if (data.rank % 2 == 0)
            {
                mSprback.gameObject.SetActive(false);
                
            }
            else
            {
                mSprback.gameObject.SetActive(true);

            }

        }
    }
}
