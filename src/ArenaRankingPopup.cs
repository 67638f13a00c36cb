using UnityEngine;
/// <summary>
/// 竞技场排行弹窗
/// </summary>
public class ArenaRankingPopup : UIAutoCommitBehaviour
{
    // 显示弹窗
    public static void Show(Transform parent = null)
    {
        // 加载资源 界面物体
        GameObject tmpObject = AssetManager.LoadAtModule("ArenaRankingPopup", "Arena");
        // 实例化物体
        GameObject tmpObject1 = Instantiate(tmpObject) as GameObject;
        // 添加弹窗
        PopupManager.AddPopup(tmpObject1, true, false, parent);
    }
}
