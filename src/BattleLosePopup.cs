/*
 * Defeat popup. Show instantiates the prefab, registers it with PopupManager and hands the result
 * and replay flag to SetData, which stores them and calls InvalidNow. Start localises the labels
 * and wires the tip entries and the confirm and replay buttons. CommitData shows or hides the
 * replay button, the tips panel and the lose-count line from the stored data and the battle type.
 * Every exit goes through Close, which reports 1 for confirm or a tip, or 2 for replay, to
 * eventHandler before removing the popup.
 */
using UnityEngine;

public class BattleLosePopup : UIAutoCommitBehaviour
{
	public EventHandler eventHandler;

	private UILabel mLbLose;
	private GameObject mTipsPanel;
	private UIButton mBtnConfirm;
	private UIButton mBtnAgain;

	private bool mCanReplay;
	private BattleLoseArmyValue mData;

	private BattleModel mBattleModel;

	protected override void Start()
	{
		AudioManager.GetInstance().PlayMusic("battle_defeat", false, false);
		mBattleModel = ModelManager.GetModel<BattleModel>();
		mLbLose = UnityHelper.GetLabel(transform, "lbLose");
		mTipsPanel = UnityHelper.GetObject(transform, "Tips");
		UnityHelper.GetLabel(mTipsPanel.transform, "Label").text = XmlModel.GetLanguage("battle_losetips");
		// Passing true includes inactive children. The i-th collider found gets the text for key
		// "battle_losetip" + i, so the hierarchy order decides which text each tip shows.
		BoxCollider[] bcs = mTipsPanel.GetComponentsInChildren<BoxCollider>(true);
		for (int i = 0; i < bcs.Length; i++)
		{
			UnityHelper.GetLabel(bcs[i].transform, "Label").text = XmlModel.GetLanguage("battle_losetip" + i);
			UIEventListener.Get(bcs[i].gameObject).onClick = OnClickTips;
		}
		mBtnConfirm = UnityHelper.GetButton(transform, "Buttons/btnConfirm");
		EventDelegate.Add(mBtnConfirm.onClick, () =>
		{
			AudioManager.PlayButtonSound();
			Close(1);
		});
		UnityHelper.GetLabel(mBtnConfirm.transform, "Label").text = XmlModel.GetLanguage("com_confirm");
		mBtnAgain = UnityHelper.GetButton(transform, "Buttons/btnAgain");
		EventDelegate.Add(mBtnAgain.onClick, () =>
		{
			AudioManager.PlayButtonSound();
			Close(2);
		});
		UnityHelper.GetLabel(mBtnAgain.transform, "Label").text = XmlModel.GetLanguage("battle_replay");
		base.Start();
	}

	protected override void CommitData()
	{
		mBtnAgain.gameObject.SetActive(mCanReplay);
		// Tips are hidden when a stored report is being replayed.
		mTipsPanel.SetActive(mBattleModel.battleType != "battlereport");

		// In palace battles the lose count stays blank even when data is present.
		if (mData != null && mBattleModel.battleType != "palacebattle")
			mLbLose.text = XmlModel.GetLanguage("battle_aklose") + mData.ak_lose;
		else
			mLbLose.text = string.Empty;
	}

	private void OnClickTips(GameObject go)
	{
		Close(1);
		// The object name must end in a single digit, otherwise int.Parse throws. A name like
		// "Abc3" opens window "Abc" with index 3.
		int index = int.Parse(go.name.Substring(go.name.Length - 1));
		string moduleName = go.name.Substring(0, go.name.Length - 1);
		Window.Show(moduleName, index);
	}

	public void SetData(BattleMapResultValue data, bool canReplay)
	{
		// A null result leaves any earlier mData in place.
		if (data != null) mData = data.losearmy;
		mCanReplay = canReplay;
		InvalidNow();
	}

	////////////////////////////////////////////////////////////////////////////////////

	private void Close(int type)
	{
		if (eventHandler != null) eventHandler(type);
		PopupManager.RemovePopup(gameObject);
	}

	///////////////////////////////////////////////////////////////////////////////////

	public static void Show(BattleMapResultValue vo, EventHandler eventHandler = null, bool canRepaly = true)
	{
		GameObject original = AssetManager.LoadAtModule("BattleLosePopup", "Battle");
		GameObject panel = (GameObject)GameObject.Instantiate(original);
		PopupManager.AddPopup(panel);

		BattleLosePopup dialog = panel.GetComponent<BattleLosePopup>();
		dialog.SetData(vo, canRepaly);
		dialog.eventHandler = eventHandler;
	}
}
