/*
 * Shows a won challenge with its text and rewards. SetData commits at once, so CommitData runs
 * Start first if it has not run yet. Closing shows the City module again, destroys the popup's
 * parent object and asks UnderPalaceModel to finish the battle for the result's mausoleum_id.
 */
using UnityEngine;

/// <summary>
/// 校场战挑战成功弹窗
/// </summary>
public class UnderPalaceWinPopup : UIAutoCommitBehaviour
{
    private UnderPalaceModel mModel;
    private UnderPalaceLoseData mData;
    private UILabel mLblWin;
    private UILabel mLblShow;
    private UILabel mLblReward;
    private UIButton mBtnClose;
    private UILabel mLblAward;
    protected override void Start()
    {
        mModel = ModelManager.GetModel<UnderPalaceModel>();
        mLblWin = UnityHelper.GetLabel(transform, "winShow");
        mLblShow = UnityHelper.GetLabel(transform, "awardShow");
        mLblShow.text = XmlModel.GetLanguage("family_bossAwardTitle");
        mLblReward = UnityHelper.GetLabel(transform, "award");
        mLblAward = UnityHelper.GetLabel(transform, "award");
        mLblAward.text = XmlModel.GetLanguage("under_won");

        mBtnClose = UnityHelper.GetButton(transform, "close");
        EventDelegate.Add(mBtnClose.onClick, Close);
        UnityHelper.GetLabel(mBtnClose, "Label").text = XmlModel.GetLanguage("arena_close");

        base.Start();
    }

    protected override void CommitData()
    {
        if (!mIsStart)
            Start();
        // The win text comes from the result's lose field, in the same data type the lose popup
        // uses.
        mLblWin.text = mData.lose;
        string reward = string.Empty;
        if (mData.rewardValue != null)
        {
            // Each reward becomes "name x num" on its own line; with no rewardValue the reward
            // label keeps its text.
            for (int i = 0; i < mData.rewardValue.Length; i++)
            {
                XmlEquip xml = XmlModel.Get<XmlEquip>(mData.rewardValue[i].bid);
                reward = reward + xml.item_name + " x " + mData.rewardValue[i].num + "\n";
            }
            mLblReward.text = reward;
        }
    }

    public void SetData(UnderPalaceLoseData data)
    {
        mData = data;
        CommitData();
    }
    private void Close()
    {
        ModuleManager.City.SetActive(true);
        Destroy(transform.parent.gameObject);
        mModel.FinishThisBattle(mData.mausoleum_id);
    }
}
