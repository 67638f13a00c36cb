/*
 * Shows a read-only lineup list. Start fills a list view with ten integer ids built by
 * SetListCollection and rendered by the GeneralsZuHeItemRenderer prefab. The close button removes
 * the popup through PopupManager.
 */
using UnityEngine;


/// <summary>
/// 武将阵容查看
/// </summary>
public class GeneralsZuHePopup : UIAutoCommitBehaviour
{
    #region 变量声明
    /// <summary>
    /// 渲染列表
    /// </summary>
    private ListCollection mListCollection;

    /// <summary>
    /// 武将列表
    /// </summary>
    private UIListContent mListContent;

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
        mListContent = UnityHelper.Get<UIListContent>(transform, "ScrollView/ListContent");
        mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralsZuHeItemRenderer", "Generals");
        // The collection is rebuilt on each Start and also kept in mListCollection.
        mListContent.DataProvider = SetListCollection();
        mBtnClose = UnityHelper.GetButton(transform, "close");
        EventDelegate.Add(mBtnClose.onClick, Close);
        base.Start();
    }
    #endregion

    #region 设置数据
    /// <summary>
    /// 设置数据列表
    /// </summary>
    /// <returns></returns>
    private ListCollection SetListCollection()
    {
        mListCollection = new ListCollection();

        // The ids are consecutive, 18010041 through 18010050, and each becomes one row for the
        // item renderer.
        for (int i = 0; i < 10; i++)
        {
            mListCollection.Add(18010041 + i);
        }
        return mListCollection;
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="parent">父节点</param>
    public static void Show(Transform parent)
    {
        GameObject prefab = AssetManager.LoadAtModule("GeneralsZuheView", "Generals");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        GeneralsZuHePopup comp = go.GetComponent<GeneralsZuHePopup>();
        // The x offset of -100 is set before AddPopup. Show requests no refresh, because Start
        // fills the list directly.
        comp.transform.localPosition = new Vector3(-100, 0, 0);
        PopupManager.AddPopup(go, true, false, parent);
    }
    #endregion
    #region 内部回调方法
    /// <summary>
    /// 关闭当前功能模块界面
    /// </summary>
    private void Close()
    {
        PopupManager.RemovePopup(gameObject);
    }
    #endregion
}
