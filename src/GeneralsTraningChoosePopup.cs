/*
 * Lets the player pick a substitute general for one position. Show stores the position id and adds
 * the popup. Start fills a list view with GlobalModel's shared hero collection. Choosing an entry
 * passes the chosen value, the stored position and 1 to GeneralsModel.ChooseHeroUp, then closes
 * the popup.
 */
using UnityEngine;


/// <summary>
/// 选择替补弹框
/// </summary>
public class GeneralsTraningChoosePopup : UIAutoCommitBehaviour
{
	#region 变量声明

	/// <summary>
	/// List view whose rows come from the shared hero collection and whose row events go to
	/// OnChooseHandler.
	/// </summary>
	private UIListContent mListContent;
	/// <summary>
	/// 武将数据模块
	/// </summary>
	private GeneralsModel mModel;

	/// <summary>
	/// 关闭按钮
	/// </summary>
	private UIButton mBtnClose;

	/// <summary>
	/// 位置id
	/// </summary>
	private int posId;

    private GlobalModel mGlobalModel;
	#endregion

	#region 继承方法
	/// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mBtnClose = UnityHelper.GetButton(transform, "btnClose");
		EventDelegate.Add(mBtnClose.onClick, onCloseHandler);
		mListContent = UnityHelper.Get<UIListContent>(transform, "ScrollView/ListContent");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralsTraningChooseItemRenderer", "Generals");
		mListContent.DataProvider = mGlobalModel.mHeroCollection;
		mListContent.eventHandler = OnChooseHandler;
        base.Start();
    }
	#endregion

	#region 公共方法
	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="parent">父节点</param>
	/// <param name="id">位置id</param>
	public static void Show(Transform parent, int id)
	{
		GameObject asset = AssetManager.LoadAtModule("GeneralsTraningChooseView", "Generals");
		GameObject go = GameObject.Instantiate(asset) as GameObject;
		GeneralsTraningChoosePopup choosePopup = go.GetComponent<GeneralsTraningChoosePopup>();
		// posId is assigned right after instantiation, before Start runs on a later frame, so the
		// handler later reads the right position; no InvalidNow is requested here.
		choosePopup.posId = id;
		PopupManager.AddPopup(go, true, false, parent);
	}
    #endregion

    #region 内部回调事件

	/// <summary>
	/// 关闭
	/// </summary>
	private void onCloseHandler()
	{
		PopupManager.RemovePopup(gameObject);
	}

	/// <summary>
    /// 选择替补武将
    /// </summary>
    private void OnChooseHandler(string type, object data)
    {
        // The event type is ignored and data is unboxed as an int, so a row that sends any other
        // payload type throws InvalidCastException.
        mModel.ChooseHeroUp((int)data, posId, 1);
        onCloseHandler();
    }
	#endregion
}
