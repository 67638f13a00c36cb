/*
 * Shows a single "not enough army" popup for expeditions. Show builds the instance from a prefab
 * on first use and keeps it in a static field; later calls only refresh it. Every button closes it
 * through the static Hide, which clears that field so the next Show builds a new copy. Yes starts
 * the fight with the expedition model's current map, NPC and difficulty. Go opens the Training
 * window.
 */
using UnityEngine;

/// <summary>
/// 兵力不足提示
/// </summary>
public class ExpeditionArmyLessPopup : UIAutoCommitBehaviour
{
    private ExpeditionModel mModel;
    private BattleModel mBattleModel;

    private UIButton mBtnYes;
    private UIButton mBtnGoArmy;
    private UIButton mBtnClose;

    private UILabel mLblYes;
    private UILabel mLblGoArmy;
    private UILabel mLblTitle;
    private UILabel mLblDesc;

    /// <summary>
    /// The one live popup; null means none is open, and Show uses it to decide whether to build a
    /// new one.
    /// </summary>
    private static ExpeditionArmyLessPopup mInstance = null;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<ExpeditionModel>();
        mBattleModel = ModelManager.GetModel<BattleModel>();
        mBtnYes = UnityHelper.GetButton(transform, "YES");
        mBtnGoArmy = UnityHelper.GetButton(transform, "GO");
        mBtnClose = UnityHelper.GetButton(transform, "Close");
        EventDelegate.Add(mBtnYes.onClick, OnClickYES);
        EventDelegate.Add(mBtnGoArmy.onClick, OnClickGoArmy);
        EventDelegate.Add(mBtnClose.onClick, OnClickClose);
        mLblYes = UnityHelper.GetLabel(transform, "YES/Label");
        mLblYes.text = XmlModel.GetLanguage("com_confirm");
        mLblGoArmy = UnityHelper.GetLabel(transform, "GO/Label");
        mLblGoArmy.text = XmlModel.GetLanguage("expedition_gotoArmy");
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblTitle.text = XmlModel.GetLanguage("com_tips");
        mLblDesc = UnityHelper.GetLabel(transform, "Text");
        mLblDesc.text = XmlModel.GetLanguage("expedition_noEnoughArmy");
        base.Start();
    }

    protected override void CommitData()
    {
    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    private void Close()
    {
        // The field is cleared before removal so that a later Show creates a fresh instance
        // instead of reusing this one.
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    public static void Show()
    {
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("ExpeditionArmyLessPopup", "Expedition");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<ExpeditionArmyLessPopup>();
            mInstance.Open();
        }
        // Reached by both a newly built instance and an existing one, so a repeated Show refreshes
        // the open popup.
        mInstance.InvalidNow();
    }

    private void OnClickYES()
    {
        AudioManager.PlayButtonSound();
        // The fifth argument is false only when the current NPC has show equal to 1 and is_beat
        // equal to 0; in every other case it is true.
        mBattleModel.RequestBattleFight("battlemap", mModel.nowMapID, mModel.nowNpcValue.npc_id, mModel.Difficulty,
                            !(mModel.nowNpcValue.show == 1 && mModel.nowNpcValue.is_beat == 0), true);
        Hide();
    }

    private void OnClickGoArmy()
    {
        AudioManager.PlayButtonSound();
        Window.Show("Training", 1);
        Hide();
    }

    private void OnClickClose()
    {
        AudioManager.PlayCloseSound();
        Hide();
    }

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }

    protected void OnDestroy()
    {
    }
}
