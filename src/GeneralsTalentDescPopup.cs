/*
 * Shows a popup describing one general talent. The static Show loads and instantiates the prefab,
 * registers it with PopupManager, stores the talent data and requests a refresh. Start looks up
 * the talent renderer and two labels, and closes the popup on a click on its own root object.
 * CommitData then hands the data to the renderer and fills the name and details from the talent
 * table.
 */
using UnityEngine;


/// <summary>
/// 武将天赋描述弹框
/// </summary>
public class GeneralsTalentDescPopup : UIAutoCommitBehaviour
{
    #region 变量声明
    /// <summary>
    /// 武将天赋数据
    /// </summary>
    private GeneralsTalentHeadData mData;

    /// <summary>
    /// 武将天赋名称
    /// </summary>
    private UILabel mLblName;

    /// <summary>
    /// 武将天赋描述
    /// </summary>
    private UILabel mLblShow;

    /// <summary>
    /// 武将天赋
    /// </summary>
    private UIGeneralsTalentHeadItemRenderer mTalent;
    #endregion

    #region 继承方法
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mTalent = UnityHelper.Get<UIGeneralsTalentHeadItemRenderer>(transform, "Talent");
        mLblName = UnityHelper.GetLabel(transform, "name");
        mLblShow = UnityHelper.GetLabel(transform, "show");
        // The listener sits on the popup root, so a tap on any part of the popup that receives
        // clicks removes it; no separate close button is wired.
        UIEventListener.Get(gameObject).onClick = OnClose;
        base.Start();
    }

    /// <summary>
    /// 数据更新
    /// </summary>
    protected override void CommitData()
    {
        if (mData != null)
        {
            mTalent.Data = mData;
            // spriteName is used as the numeric talent table key, so int.Parse throws a
            // FormatException unless it holds an integer string; for example "1001" looks up entry
            // 1001.
            XmlTalent xmlTalent = XmlModel.Get<XmlTalent>(int.Parse(mData.spriteName));
            mLblName.text = xmlTalent.name;
            mLblShow.text = xmlTalent.details;
        }
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="data">武将天赋数据</param>
    public static void Show(GeneralsTalentHeadData data)
    {
        GameObject prefab = AssetManager.LoadAtModule("GeneralsTalentDescPopup", "Generals");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        GeneralsTalentDescPopup comp = go.GetComponent<GeneralsTalentDescPopup>();
        PopupManager.AddPopup(go);
        comp.mData = data;
        comp.InvalidNow();
    }
    #endregion

    #region 内部回调事件
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="go"></param>
    private void OnClose(GameObject go)
    {
        PopupManager.RemovePopup(this.gameObject);
    }
    #endregion
}
