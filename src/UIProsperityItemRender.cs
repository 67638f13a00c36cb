/// <summary>繁荣度item滚动条</summary>

using UnityEngine;

/// <summary>
/// Row renderer for the prosperity ranking. CommitData compares each row's rank with myRank from
/// RankingModel's cached prosperity reply, so that reply must already be stored when rows are
/// committed.
/// </summary>
public class UIProsperityItemRender : UIItemRenderer
{
    private RankingModel mModel;

    private UILabel mLblNum;                            //排名
    private UILabel mLblNickName;                       //昵称
    private UILabel mLblProsperityNum;                  //繁荣度

    private UISprite mSprMedal;                         //勋章
    private UISprite mSprNumBox;                        //数值框
    private UISprite mSprBg;                            //背景
    private UISprite mSprNum;                           //数值

    private UIButton mBtnPlayerInfo;                    //查看按钮
    private UILabel mLblBtnPlayerInfo;                  //查看按钮文字

    /// <summary>
    /// The row value is kept so that OnBtn can pass it to the popup.
    /// </summary>
    private BattleProsperityListValue mItemValue;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<RankingModel>();

        //绑定UI接口
        mLblNum = UnityHelper.GetLabel(transform, "Ranking/LblNum");
        mLblNickName = UnityHelper.GetLabel(transform, "LblNickName");
        mLblProsperityNum = UnityHelper.GetLabel(transform, "LblProsperityNum");
        mSprMedal = UnityHelper.GetSprite(transform, "Ranking/Medal");
        mSprNumBox = UnityHelper.GetSprite(transform, "LblProsperityNum/box");
        mSprBg = UnityHelper.GetSprite(transform, "Bg");
        mSprNum = UnityHelper.GetSprite(transform, "Ranking/Num");
        mBtnPlayerInfo = UnityHelper.GetButton(transform, "Btn");
        EventDelegate.Add(mBtnPlayerInfo.onClick, OnBtn);
        // The button's text label is looked up under the button, not under the row.
        mLblBtnPlayerInfo = UnityHelper.GetLabel(mBtnPlayerInfo, "Lbl");
        mLblBtnPlayerInfo.text = XmlModel.GetLanguage("ranking_look");

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mItemValue = mData as BattleProsperityListValue;

            // Ranks 1 to 3 show the medal and a number sprite, and ranks 4 and above show the rank
            // as text instead.
            mSprMedal.gameObject.SetActive(mItemValue.mRanking < 4);        //控制勋章显示
            mSprNum.gameObject.SetActive(mItemValue.mRanking < 4);          //控制1-3显示
            mLblNum.gameObject.SetActive(mItemValue.mRanking > 3);          //控制4-n显示

             //大于3名控制显示第几名
            if (mItemValue.mRanking == 1)
            {
                mSprNum.spriteName = 1.ToString();
                // The number box colour follows the rank: gold, silver and copper for the top
                // three, and a plain box from rank 4 on.
                mSprNumBox.spriteName = "GoldenBox";
            }
            if (mItemValue.mRanking == 2)
            {
                mSprNum.spriteName = 2.ToString();
                mSprNumBox.spriteName = "SilverBox";
            }
            if (mItemValue.mRanking == 3)
            {
                mSprNum.spriteName = 3.ToString();
                mSprNumBox.spriteName = "CopperBox";
            }
            if (mItemValue.mRanking > 3)
            {
                mSprNumBox.spriteName = "NumberBox";
            }
           
           
            //控制按钮背景
            mSprBg.spriteName = "GreyBar";
            // The sprite is reset to grey before the own-rank check, so a recycled row that was
            // green does not keep that colour. Odd ranks show the grey bar and even ranks show
            // none, e.g. rank 5 grey and rank 6 blank.
            mSprBg.gameObject.SetActive(mItemValue.mRanking % 2 == 1);
            // The player's own row always shows the green bar, whatever its parity.
            if (mItemValue.mRanking == mModel.mRankProsperityInfoValue.myRank)
            {
                mSprBg.gameObject.SetActive(true);
                mSprBg.spriteName = "GreenBar";
            }
            
            //数据
            mLblNum.text = mItemValue.mRanking.ToString();                      //显示1-3以外名次
            mLblNickName.text = mItemValue.nickname;                            //昵称
            mLblProsperityNum.text = mItemValue.num.ToString();                 //繁荣度值          
        }
    }

    private void OnBtn()
    {
        AudioManager.PlayButtonSound();
        // The popup receives the row value, its rank and its prosperity number.
        ArenaPlayerInfoPopup.Show(mItemValue, mItemValue.mRanking,mItemValue.num);
    }
}
