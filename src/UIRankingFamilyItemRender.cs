/// <summary>家族item滚动条</summary>

using UnityEngine;

/// <summary>
/// Row renderer for the family ranking. It uses the same rank-to-sprite and background rules as the
/// prosperity row, but puts the rank colour on the level frame and checks the own row against
/// myRank from the cached family reply.
/// </summary>
public class UIRankingFamilyItemRender : UIItemRenderer
{
    private RankingModel mModel;

    private UILabel mLblNum;                            //排名
    private UILabel mLblFamilyName;                     //名称
    private UILabel mLblOwerName;                       //家主
    private UILabel mLblLevel;                          //等级

    private UISprite mSprMedal;                         //勋章
    private UISprite mSprBg;                            //背景
    private UISprite mSprNum;                           //数值
    private UISprite mSprLevelBg;                       //等级框

    private RankFamilyListValue mItemValue;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<RankingModel>();

        //绑定UI接口
        mLblNum = UnityHelper.GetLabel(transform, "Ranking/LblNum");
        mLblFamilyName = UnityHelper.GetLabel(transform, "LblFamilyName");
        mLblOwerName = UnityHelper.GetLabel(transform, "LblOwerName");
        mLblLevel = UnityHelper.GetLabel(transform, "LblLevel");
        mSprMedal = UnityHelper.GetSprite(transform, "Ranking/Medal");
        mSprBg = UnityHelper.GetSprite(transform, "Bg");
        mSprNum = UnityHelper.GetSprite(transform, "Ranking/Num");
        // The level frame is a child of the level label.
        mSprLevelBg = UnityHelper.GetSprite(mLblLevel, "bg");

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mItemValue = mData as RankFamilyListValue;

            // Ranks 1 to 3 show the medal and a number sprite, and rank 4 and above show the text
            // label.
            mSprMedal.gameObject.SetActive(mItemValue.mRanking < 4);        //控制勋章显示
            mSprNum.gameObject.SetActive(mItemValue.mRanking < 4);          //控制1-3显示
            mLblNum.gameObject.SetActive(mItemValue.mRanking > 3);          //控制4-n显示

            //大于3名控制显示第几名
            if (mItemValue.mRanking == 1)
            {
                mSprNum.spriteName = 1.ToString();
                // The level frame turns gold, silver or copper for the top three and plain from
                // rank 4 on.
                mSprLevelBg.spriteName = "GoldenBox";
            }
            if (mItemValue.mRanking == 2)
            {
                mSprNum.spriteName = 2.ToString();
                mSprLevelBg.spriteName = "SilverBox";
            }
            if (mItemValue.mRanking == 3)
            {
                mSprNum.spriteName = 3.ToString();
                mSprLevelBg.spriteName = "CopperBox";
            }
            if (mItemValue.mRanking > 3)
            {
                mSprLevelBg.spriteName = "NumberBox";
            }
           
            //控制按钮背景
            mSprBg.spriteName = "GreyBar";
            // The background is reset to grey first so a recycled row loses any earlier highlight.
            // Only odd ranks show it.
            mSprBg.gameObject.SetActive(mItemValue.mRanking % 2 == 1);
            // The player's own family row is always shown with the green bar.
            if (mItemValue.mRanking == mModel.mRankFamilyInfoValue.myRank)
            {
                mSprBg.gameObject.SetActive(true);
                mSprBg.spriteName = "GreenBar";
            }
            
            //数据
            mLblNum.text = mItemValue.mRanking.ToString();                      //显示1-3以外名次
            mLblFamilyName.text = mItemValue.familyName;                        //家族名字
            mLblOwerName.text = mItemValue.owerName;                            //家主名字
            mLblLevel.text = mItemValue.level.ToString();                       //级别
        }
    } 
}
