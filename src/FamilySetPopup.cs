/*
 * Lets the user edit family settings: a minimum join level, a setting type that cycles through
 * three options, and a description text. Show stores the current settings and a handler in the
 * shared popup, and CommitData copies them into the working level and type fields and the input
 * box. The arrow buttons change only those working fields. OK packs them into a new settings
 * object and sends it to the handler as "changeSet", so the object passed to Show is left
 * unchanged. Cancel closes without sending.
 */
using UnityEngine;
using System;
using LitJson;

public class FamilySetPopup : UIAutoCommitBehaviour {
	private TypeEventHandler eventHandler;
	private FamilySetWinData mData;

	private UILabel mLblTitle;
	private UILabel mLblSetLevel;
	private UILabel mLblLevel;
	private UILabel mLblSetType;
	private UILabel mLblType;
	private UILabel mLblOK;
	private UILabel mLblCancel;
	private UIButton mBtnLevelLeft;
	private UIButton mBtnLevelRight;
	private UIButton mBtnSetLeft;
	private UIButton mBtnSetRight;
	private UIButton mBtnOK;
	private UIButton mBtnCancel;
	private UIInput mInput;

	/// <summary>
	/// Working copies of the settings: CommitData loads them from mData, and OnClickOK reads them.
	/// </summary>
	private int level;
	private int type;

	private static FamilySetPopup mInstance = null;

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void Start() {
		mLblTitle = UnityHelper.GetLabel(transform, "Title");
		mLblSetLevel = UnityHelper.GetLabel(transform,"Level/SetLevel");
		mLblLevel = UnityHelper.GetLabel(transform,"Level/Level");
		mLblSetType = UnityHelper.GetLabel(transform,"Set/SetType");
		mLblType = UnityHelper.GetLabel(transform,"Set/Type");
		mLblOK = UnityHelper.GetLabel(transform,"Btn_OK/Label");
		mLblCancel = UnityHelper.GetLabel(transform,"Btn_Cancel/Label");

		// The title and the setting-type caption use the same language key.
		mLblTitle.text = XmlModel.GetLanguage("family_setion");
		mLblSetLevel.text = XmlModel.GetLanguage("family_setMinLevel");
		mLblSetType.text = XmlModel.GetLanguage("family_setion");
		mLblOK.text = XmlModel.GetLanguage("family_ok");
		mLblCancel.text = XmlModel.GetLanguage("family_cancel");

		mBtnLevelLeft = UnityHelper.GetButton(transform,"Level/BtnLeft");
		mBtnLevelRight = UnityHelper.GetButton(transform,"Level/BtnRight");
		mBtnSetLeft = UnityHelper.GetButton(transform,"Set/BtnLeft");
		mBtnSetRight = UnityHelper.GetButton(transform,"Set/BtnRight");
		mBtnOK = UnityHelper.GetButton(transform,"Btn_OK");
		mBtnCancel = UnityHelper.GetButton(transform,"Btn_Cancel");
		mInput = UnityHelper.Get<UIInput>(transform,"Input");

		EventDelegate.Add(mBtnLevelLeft.onClick, OnClickLevelLeft);
		EventDelegate.Add(mBtnLevelRight.onClick, OnClickLevelRight);
		EventDelegate.Add(mBtnSetLeft.onClick, OnClickSetLeft);
		EventDelegate.Add(mBtnSetRight.onClick, OnClickSetRight);
		EventDelegate.Add(mBtnOK.onClick, OnClickOK);
		EventDelegate.Add(mBtnCancel.onClick, OnClickCancel);

		base.Start();
	}

	//等级左移
	private void OnClickLevelLeft() {
		AudioManager.PlayButtonSound();
		// The lowest level this button reaches is 30: at 31 one click gives 30, and at 30 a tip
		// appears instead. A starting value below 30 is not raised here.
		if (level <= 30) {
			Alert.Show(XmlModel.GetLanguage("family_setMinLevelTips"),string.Empty,Alert.YES,null);
		} else {
			level -= 1;
			mLblLevel.text = level.ToString();
		}
	}
	//等级右移
	private void OnClickLevelRight() {
		AudioManager.PlayButtonSound();
		// Stops at 100 the same way, showing the maximum-level tip.
		if (level >= 100) {
			Alert.Show(XmlModel.GetLanguage("family_setMaxLevelTips"),string.Empty,Alert.YES,null);
		} else {
			level += 1;
			mLblLevel.text = level.ToString();
		}
	}
	//上次
	private void OnClickSetLeft() {
		AudioManager.PlayButtonSound();
		// Type wraps from 1 to 3 here, and the right button wraps 3 back to 1. A value outside 1
		// to 3 just moves by one. The caption key is "family_set" plus the type, so type 2 reads
		// "family_set2".
		if (type == 1) {
			type = 3;
		} else {
			type -= 1;
		}

		mLblType.text = XmlModel.GetLanguage("family_set"+type);
	}
	//下次
	private void OnClickSetRight() {
		AudioManager.PlayButtonSound();
		if (type == 3) {
			type = 1;
		} else {
			type += 1;
		}

		mLblType.text = XmlModel.GetLanguage("family_set"+type);
	}

	private void OnClickOK() {
		AudioManager.PlayButtonSound();
		FamilySetWinData data = new FamilySetWinData();
		data.is_check = type;
		data.level = level;
		// The description is taken from the input box exactly as typed.
		data.desc = mInput.value;

		eventHandler("changeSet",data);

		// Closes right after sending, through Hide and the shared instance.
		Hide();
	}

	private void OnClickCancel() {
		AudioManager.PlayButtonSound();
		Hide();
	}

	/// <summary>
	/// 更新视图
	/// </summary>
	protected override void CommitData() {
		if (mData != null) {
			// Runs on each Show, so edits not confirmed with OK are replaced by the values passed
			// in.
			level = mData.level;
			type = mData.is_check;

			mInput.value = mData.desc;

			mLblLevel.text = mData.level.ToString();
			mLblType.text = XmlModel.GetLanguage("family_set"+mData.is_check);
		}
	}

	/// <summary>
	/// 打开
	/// </summary>
	private void Open(Transform parent = null) {
		PopupManager.AddPopup(gameObject,true,true,parent);
	}
	/// <summary>
	/// 关闭
	/// </summary>
	private void Close() {
		eventHandler = null;
		mInstance = null;
		PopupManager.RemovePopup(gameObject,true);
	}

	/// <summary>
	/// 打开
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="handler">Handler.</param>
	/// <param name="parent">Parent.</param>
	public static void Show(FamilySetWinData data, TypeEventHandler handler = null, Transform parent = null) {
		if (mInstance == null) {
			GameObject prefab = AssetManager.LoadAtModule("FamilySetPopup", "Family");
			GameObject go = GameObject.Instantiate(prefab) as GameObject;

			mInstance = go.GetComponent<FamilySetPopup>();
			mInstance.Open(parent);
		}
		
		mInstance.mData = data;
		mInstance.eventHandler = handler;

		mInstance.InvalidNow();
	}
	/// <summary>
	/// 关闭
	/// </summary>
	public static void Hide() {
		if (mInstance != null) {
			mInstance.Close();
		}
	}

	/// <summary>
	/// 销毁时调用
	/// </summary>
	protected void OnDestroy() {
	}
}
