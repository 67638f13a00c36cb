/*
 * Shows one family member's avatar, name, level and rank in a single shared popup, and offers only
 * the actions the viewing user's rank allows against that member. Show creates the popup on first
 * use, stores the member and a handler, then asks for a refresh. CommitData rebuilds the labels
 * and button visibility from the stored member and the current user. Friend and mail requests are
 * made here directly, while rank changes, kicking, leaving and impeachment go to the caller's
 * handler as a command string. Close clears the shared instance, so the next Show builds a new
 * popup.
 */
using UnityEngine;
using LitJson;

public class FamilyMemberPopup : UIAutoCommitBehaviour {
	private TypeEventHandler eventHandler;
	/// <summary>
	/// Member shown by the popup. Only Show sets it, and Close leaves it in place, so a click
	/// handler that runs after Close can still read it.
	/// </summary>
	private FamilyMemberInfoValue mData;

	private FriendModel mFriendModel;
	private MailModel mMailModel;

	//--------------------------------------------------------------------

	private UISprite mSprHead;
	private UILabel mLblName;
	private UILabel mLblLevel;
	private UILabel mLblPost;
	private UILabel mLblLeader;
	private UILabel mLblMember;
	private UILabel mLblElder;
	private UILabel mLblKick;
	private UILabel mLblFriend;
	private UILabel mLblMail;
	private UILabel mLblOut;
	private UILabel mLblTan;
	private UIButton mBtnLeader;
	private UIButton mBtnMember;
	private UIButton mBtnElder;
	private UIButton mBtnKick;
	private UIButton mBtnFriend;
	private UIButton mBtnMail;
	private UIButton mBtnOut;
	private UIButton mBtnTan;
	private UIButton mBtnClose;

	/// <summary>
	/// The one live popup. It is non-null from the first Show until Close, so repeated Show calls
	/// reuse it instead of loading the prefab again.
	/// </summary>
	private static FamilyMemberPopup mInstance = null;

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void Start() {
		mFriendModel = ModelManager.GetModel<FriendModel>();
		mMailModel = ModelManager.GetModel<MailModel>();

		//--------------------------------------------------------------------

		mSprHead = UnityHelper.GetSprite(transform, "Top/Head");
		mLblName = UnityHelper.GetLabel(transform,"Top/Name");
		mLblLevel = UnityHelper.GetLabel(transform,"Top/Level");
		mLblPost = UnityHelper.GetLabel(transform,"Top/Post");
		mLblLeader = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Leader/Label");
		mLblMember = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Member/Label");
		mLblElder = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Elder/Label");
		mLblKick = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Kick/Label");
		mLblFriend = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Friend/Label");
		mLblMail = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Mail/Label");
		mLblOut = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Out/Label");
		mLblTan = UnityHelper.GetLabel(transform,"BtnGroup/Btn_Tan/Label");

		// Button captions are set once here; CommitData later overwrites only the leave button's
		// caption, which depends on rank.
		mLblLeader.text = XmlModel.GetLanguage("family_upLeader");
		mLblMember.text = XmlModel.GetLanguage("family_downMember");
		mLblElder.text = XmlModel.GetLanguage("family_upElder");
		mLblKick.text = XmlModel.GetLanguage("family_kick");
		mLblFriend.text = XmlModel.GetLanguage("family_beFriend");
		mLblMail.text = XmlModel.GetLanguage("family_sendMail");
		mLblOut.text = XmlModel.GetLanguage("family_getOut");
		mLblTan.text = XmlModel.GetLanguage("family_tanHe");

		mBtnLeader = UnityHelper.GetButton(transform,"BtnGroup/Btn_Leader");
		mBtnMember = UnityHelper.GetButton(transform,"BtnGroup/Btn_Member");
		mBtnElder = UnityHelper.GetButton(transform,"BtnGroup/Btn_Elder");
		mBtnKick = UnityHelper.GetButton(transform,"BtnGroup/Btn_Kick");
		mBtnFriend = UnityHelper.GetButton(transform,"BtnGroup/Btn_Friend");
		mBtnMail = UnityHelper.GetButton(transform,"BtnGroup/Btn_Mail");
		mBtnOut = UnityHelper.GetButton(transform,"BtnGroup/Btn_Out");
		mBtnTan = UnityHelper.GetButton(transform,"BtnGroup/Btn_Tan");
		mBtnClose = UnityHelper.GetButton(transform,"Btn_close");

		EventDelegate.Add(mBtnLeader.onClick, OnClickLeader);
		EventDelegate.Add(mBtnMember.onClick, OnClickMember);
		EventDelegate.Add(mBtnElder.onClick, OnClickElder);
		EventDelegate.Add(mBtnKick.onClick, OnClickKick);
		EventDelegate.Add(mBtnFriend.onClick, OnClickFriend);
		EventDelegate.Add(mBtnMail.onClick, OnClickMail);
		EventDelegate.Add(mBtnOut.onClick, OnClickOut);
		EventDelegate.Add(mBtnTan.onClick, OnClickTan);
		EventDelegate.Add(mBtnClose.onClick, OnClickClose);

		// Runs after every widget field and click binding is assigned, so the base start logic
		// finds them all set.
		base.Start();
	}

	//任命族长
	private void OnClickLeader() {
		AudioManager.PlayButtonSound();
		// Promotion, demotion, kick, leave and impeach are not done here; the caller's handler
		// gets the command string and the member data, so with a null handler these buttons
		// do nothing.
		if (eventHandler != null) eventHandler("changeLeader",mData);
	}
	//降为族员
	private void OnClickMember() {
		AudioManager.PlayButtonSound();
		if (eventHandler != null) eventHandler("downMember",mData);
	}
	//任命长老
	private void OnClickElder() {
		AudioManager.PlayButtonSound();
		if (eventHandler != null) eventHandler("upElder",mData);
	}
	//踢出家族
	private void OnClickKick() {
		AudioManager.PlayButtonSound();
		if (eventHandler != null) eventHandler("kickMember",mData);
	}
	//加为好友
	private void OnClickFriend() {
		AudioManager.PlayButtonSound();
		// Sends the request by nickname, then closes without waiting for a reply.
		mFriendModel.RequestApplyFriend(mData.Nickname);
		Close();
	}
	//发送邮件
	private void OnClickMail() {
		AudioManager.PlayButtonSound();
		// Close runs before the mail view opens, but it clears only the handler and the shared
		// instance, so mData.Nickname is still readable on the next line.
		Close();
		mMailModel.OpenView(true,mData.Nickname);
	}
	//离开or退出家族
	private void OnClickOut() {
		AudioManager.PlayButtonSound();
		if (eventHandler != null) eventHandler("outFamily",mData);
	}
	//弹劾
	private void OnClickTan() {
		AudioManager.PlayButtonSound();
		if (eventHandler != null) eventHandler("tanHe",mData);
	}
	//关闭
	private void OnClickClose() {
		// Uses the close sound rather than the button sound that the other actions play.
		AudioManager.PlayCloseSound();
		Close();
	}

	/// <summary>
	/// 更新界面
	/// </summary>
	protected override void CommitData() {
		if (mData != null) {
			// The sprite name is "h" plus the avatar id, so avatar 5 uses sprite "h5". The rank
			// caption key is built the same way, so rank 2 reads "family_post2".
			mSprHead.spriteName = "h" + mData.AvatarID;
			mLblName.text = mData.Nickname;
			mLblLevel.text = "Lv." + mData.Level;
			mLblPost.text = XmlModel.GetLanguage("family_post"+mData.Family_place);

			// Every action button is hidden first, so buttons shown for a previously displayed
			// member do not carry over; the branches below only switch buttons on.
			mBtnLeader.gameObject.SetActive(false);
			mBtnMember.gameObject.SetActive(false);
			mBtnElder.gameObject.SetActive(false);
			mBtnKick.gameObject.SetActive(false);
			mBtnFriend.gameObject.SetActive(false);
			mBtnMail.gameObject.SetActive(false);
			mBtnOut.gameObject.SetActive(false);
			mBtnTan.gameObject.SetActive(false);

			int myPlace = GlobalModel.GetUser().family_place;
			int myUserID = GlobalModel.GetUser().id;
			// Rank 1 is the leader. A leader viewing their own entry gets only the leave button,
			// captioned as dissolve. Viewing rank 2 offers promote to leader, demote, kick, friend
			// and mail. Viewing rank 3 offers promote to leader, promote to elder, kick, friend
			// and mail. Any other rank gets no buttons.
			if (myPlace == 1) {
				//族长
				if (myUserID == mData.User_id) {
					mBtnOut.gameObject.SetActive(true);
					mLblOut.text = XmlModel.GetLanguage("family_dissolve");
				} else if (mData.Family_place == 2) {
					mBtnLeader.gameObject.SetActive(true);
					mBtnMember.gameObject.SetActive(true);
					mBtnKick.gameObject.SetActive(true);
					mBtnFriend.gameObject.SetActive(true);
					mBtnMail.gameObject.SetActive(true);
				} else if (mData.Family_place == 3) {
					mBtnLeader.gameObject.SetActive(true);
					mBtnElder.gameObject.SetActive(true);
					mBtnKick.gameObject.SetActive(true);
					mBtnFriend.gameObject.SetActive(true);
					mBtnMail.gameObject.SetActive(true);
				}
			}
			else {
				// A non-leader sees only the leave button on their own entry and friend and mail
				// on everyone else's. The leave caption is reset here because an earlier leader
				// view may have changed it to dissolve.
				if (myUserID == mData.User_id) {
					mBtnOut.gameObject.SetActive(true);
					mLblOut.text = XmlModel.GetLanguage("family_getOut");
				} else {
					mBtnFriend.gameObject.SetActive(true);
					mBtnMail.gameObject.SetActive(true);
				}

				// Impeach appears only when a rank 2 user views the rank 1 member. For example, a
				// rank 2 user opening the leader sees friend, mail and impeach.
				if (myPlace == 2 &&
				    mData.Family_place == 1) {
					mBtnTan.gameObject.SetActive(true);
				}
				else {
					mBtnTan.gameObject.SetActive(false);
				}
			}

			// Friend stays clickable only while the member's Friend value is 0. The flag is set
			// even when the button is hidden.
			if (mData.Friend == 0) {
				mBtnFriend.isEnabled = true;
			} else {
				mBtnFriend.isEnabled = false;
			}
		}
	}

	/// <summary>
	/// 打开
	/// </summary>
	private void Open(Transform parent = null) {
		// Adds this popup's object to PopupManager under the given parent, which may be null.
		PopupManager.AddPopup(gameObject,true,true,parent);
	}
	/// <summary>
	/// 关闭
	/// </summary>
	private void Close() {
		// Clearing mInstance lets the next Show load a fresh prefab, and clearing the handler
		// means no command goes out after closing.
		eventHandler = null;
		mInstance = null;
		PopupManager.RemovePopup(gameObject,true);
	}

	/// <summary>
	/// 打开
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="handler">Handler.</param>
	/// <param name="parent">Parent UI Transform.</param>
	public static void Show(FamilyMemberInfoValue data,TypeEventHandler handler = null, Transform parent = null) {
		// Only the first call loads and opens the prefab; later calls while the popup is open just
		// swap in the new data and handler.
		if (mInstance == null) {
			GameObject prefab = AssetManager.LoadAtModule("FamilyMemberPopup", "Family");
			GameObject go = GameObject.Instantiate(prefab) as GameObject;

			mInstance = go.GetComponent<FamilyMemberPopup>();
			mInstance.Open(parent);
		}

		mInstance.mData = data;
		mInstance.eventHandler = handler;

		// Called after both fields are set, so the refresh sees the new member and handler.
		mInstance.InvalidNow();
	}
	/// <summary>
	/// 关闭
	/// </summary>
	public static void Hide() {
		// Does nothing when no popup is open.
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
