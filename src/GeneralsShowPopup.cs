using UnityEngine;


/// <summary>
/// 武将显示弹框
/// </summary>
public class GeneralsShowPopup : UIAutoCommitBehaviour
{
	#region 变量声明
	/// <summary>
	/// 标题
	/// </summary>
	private string title;
	/// <summary>
	/// 描述
	/// </summary>
	private string desc;

	/// <summary>
	/// 标题
	/// </summary>
	private UILabel mLblTitle;

	/// <summary>
	/// 描述
	/// </summary>
	private UILabel mLblDesc;

	/// <summary>
	/// 关闭按钮
	/// </summary>
	private UIButton mBtnClose;
	#endregion

	#region 继承方法
	/// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mLblTitle = UnityHelper.GetLabel(transform, "title");
        mLblDesc = UnityHelper.GetLabel(transform, "desc");
        mBtnClose = UnityHelper.GetButton(transform, "btnClose");
        // The close button is wired before base.Start so it works from the first frame.
        EventDelegate.Add(mBtnClose.onClick, Close);
        base.Start();
    }

    /// <summary>
    /// 数据更新
    /// </summary>
    protected override void CommitData()
    {
        mLblTitle.text = title;
        mLblDesc.text = desc;
    }
	#endregion

	#region 公共方法
	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="title">标题</param>
	/// <param name="desc">描述</param>
	/// <param name="parent">父节点</param>
	public static void Show(string title, string desc, Transform parent)
	{
		// title and desc are stored on the instance before it is added and committed, because
		// CommitData reads them.
		GameObject prefab = AssetManager.LoadAtModule("GeneralsShowPopup", "Generals");
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		GeneralsShowPopup comp = go.GetComponent<GeneralsShowPopup>();
		comp.title = title;
		comp.desc = desc;
		PopupManager.AddPopup(go, true, false, parent);
		// Requests a commit so CommitData copies the stored title and desc into the labels.
		comp.InvalidNow();
	}
	#endregion

	#region 内部回调事件
	/// <summary>
	/// 关闭
	/// </summary>
	private void Close()
	{
		PopupManager.RemovePopup(gameObject);
	}
	#endregion
}
