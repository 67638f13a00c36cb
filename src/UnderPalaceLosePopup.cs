/*
 * Shows a lost challenge with its loss text and rewards. The confirm and relife buttons both close
 * the popup, passing 0 or 1 to eventHandler when it is set, before the object is destroyed.
 * SetData stores the result and calls InvalidNow.
 */
using UnityEngine;

/// <summary>
/// 校场战挑战失败弹窗
/// </summary>
public class UnderPalaceLosePopup : UIAutoCommitBehaviour
{
    
    private UnderPalaceLoseData mData;
    public CloseEventHandler eventHandler;
    private UILabel mLblLose;
    private UILabel mLblReward;
    private UILabel mLblTitle;
    private UIButton mBtnReLife;
    private UIButton mBtnClose;

    protected override void Start()
    {
        mLblLose = UnityHelper.GetLabel(transform, "loseShow");
       
        mLblTitle = UnityHelper.GetLabel(transform, "awardShow");
        mLblTitle.text = XmlModel.GetLanguage("family_bossAwardTitle");
        
        mLblReward = UnityHelper.GetLabel(transform, "award");

        mBtnClose = UnityHelper.GetButton(transform,"btnConfirm");
        EventDelegate.Add(mBtnClose.onClick, delegate
        {
            Close(0);
        });
        UnityHelper.GetLabel(mBtnClose, "Label").text = XmlModel.GetLanguage("tavern_close");
        
        // Relife reports detail 1, so the handler can tell it apart from a plain close, which
        // reports 0.
        mBtnReLife = UnityHelper.GetButton(transform,"btnRelife");
        EventDelegate.Add(mBtnReLife.onClick, delegate
        {
            Close(1);
        });
        UnityHelper.GetLabel(mBtnReLife, "Label").text = XmlModel.GetLanguage("under_relife");
        
        base.Start();
    }

    protected override void CommitData()
    {
        mLblLose.text = mData.lose;
        string reward = string.Empty;
        // Each reward becomes "name x num" on its own line, using the name from XmlEquip; with no
        // rewardValue the reward label keeps its previous text.
        if (mData.rewardValue != null)
        {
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
        InvalidNow();
    }

    private void Close(uint detail)
    {
        // The handler is optional; the popup is destroyed whether or not it is set.
        if (eventHandler != null)
            eventHandler(detail);
        Destroy(gameObject);
    }
}
