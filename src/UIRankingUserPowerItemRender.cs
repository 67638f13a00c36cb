/// <summary>
/// Row renderer for the lord-power ranking. It follows the prosperity row's rules but uses order as
/// the rank and myRank from RankingModel's cached user-power reply, and its button opens the player
/// popup with -1 as the third argument in place of a score.
/// </summary>
public class UIRankingUserPowerItemRender : UIItemRenderer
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

    private RankUserPowerValue mItemValue;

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
        mLblBtnPlayerInfo = UnityHelper.GetLabel(mBtnPlayerInfo, "Lbl");
        mLblBtnPlayerInfo.text = XmlModel.GetLanguage("ranking_look");

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mItemValue = mData as RankUserPowerValue;


            // Orders 1 to 3 show the medal and a number sprite, and order 4 and above show the
            // rank as text.
            mSprMedal.gameObject.SetActive(mItemValue.order < 4);        //控制勋章显示
            mSprNum.gameObject.SetActive(mItemValue.order < 4);          //控制1-3显示
            mLblNum.gameObject.SetActive(mItemValue.order > 3);          //控制4-n显示

            //大于3名控制显示第几名
            if (mItemValue.order == 1)
            {
                mSprNum.spriteName = 1.ToString();
                // The number box turns gold, silver or copper for the top three and plain from
                // order 4 on.
                mSprNumBox.spriteName = "GoldenBox";
            }
            if (mItemValue.order == 2)
            {
                mSprNum.spriteName = 2.ToString();
                mSprNumBox.spriteName = "SilverBox";
            }
            if (mItemValue.order == 3)
            {
                mSprNum.spriteName = 3.ToString();
                mSprNumBox.spriteName = "CopperBox";
            }
            if (mItemValue.order > 3)
            {
                mSprNumBox.spriteName = "NumberBox";
            }


            //控制按钮背景
            mSprBg.spriteName = "GreyBar";
            // The background is reset to grey before the own-rank check so a recycled row drops a
            // stale highlight. Only odd orders show it.
            mSprBg.gameObject.SetActive(mItemValue.order % 2 == 1);
            // The player's own row always shows the green bar, whatever its parity.
            if (mItemValue.order == mModel.mRankUserPowerListValue.myRank)
            {
                mSprBg.gameObject.SetActive(true);
                mSprBg.spriteName = "GreenBar";
            }

            //数据
            mLblNum.text = mItemValue.order.ToString();                      //显示1-3以外名次
            mLblNickName.text = mItemValue.nickname;                            //昵称
            // The label named for prosperity shows this row's num value.
            mLblProsperityNum.text = mItemValue.num.ToString();                 //繁荣度值          
        }
    }

    private void OnBtn()
    {
        AudioManager.PlayButtonSound();
        // This passes -1 as the third argument, where the prosperity row passes its num.
        ArenaPlayerInfoPopup.Show(mItemValue, mItemValue.order, -1);
    }
}
