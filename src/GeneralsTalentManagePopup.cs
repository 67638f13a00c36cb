/*
 * Acts as a thin shell for the general talent screen. Show instantiates and registers the prefab,
 * passes the hero to HeroData and forces a refresh. OnDestroy, CommitData and HeroData each just
 * pass their own name and argument to the inherited CallMethod.
 */
using UnityEngine;


/// <summary>
/// 武将天赋界面
/// </summary>
public class GeneralsTalentManagePopup : UIAutoCommitBehaviour
{
    #region 继承方法
    /// <summary>
    /// 界面销毁
    /// </summary>
    void OnDestroy()
    {
        base.CallMethod("OnDestroy", null);
    }

    /// <summary>
    /// 界面数据更新
    /// </summary>
    protected override void CommitData()
    {
        base.CallMethod("CommitData", null);
    }
    #endregion

    #region 接口实现
    /// <summary>
    /// 武将详细信息
    /// </summary>
    /// <param name="value">武将数据</param>
    private void HeroData(GeneralsItemValue value)
    {
        CallMethod("HeroData", value);
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 界面显示
    /// </summary>
    public static void Show(GeneralsItemValue heroValue, Transform parent)
    {
        GameObject prefab = AssetManager.LoadAtModule("GeneralsTalentManage", "Generals");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        GeneralsTalentManagePopup comp = go.GetComponent<GeneralsTalentManagePopup>();
        PopupManager.AddPopup(go, true, false, parent);
        // HeroData runs before InvalidNow, so the hero is forwarded before the refresh is
        // requested.
        comp.HeroData(heroValue);
        comp.InvalidNow();
    }
    #endregion
}
