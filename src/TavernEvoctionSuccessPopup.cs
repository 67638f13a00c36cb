/*
 * Popup for an evocation result that holds a hero, a string and an int array. Show registers the
 * clone with PopupManager first, then fills the three fields and calls InvalidNow so the next
 * commit sees them.
 */
using UnityEngine;
using LitJson;

public class TavernEvoctionSuccessPopup : UIAutoCommitBehaviour
{
    public GeneralsItemValue mData;
    public string strData;
    public int[] addNums;

    /// <summary>
    /// 打开弹窗界面
    /// </summary>
    public static void Show(GeneralsItemValue hero, string nums, int[] add)
    {
        GameObject a = AssetManager.LoadAtModule("TavernEvoctionSuccessPopup", "Tavern");
        GameObject b = GameObject.Instantiate(a) as GameObject;
        var c = (TavernEvoctionSuccessPopup)b.GetComponent<TavernEvoctionSuccessPopup>();
        PopupManager.AddPopup(b, true, true);
        c.mData = hero;
        c.strData = nums;
        c.addNums = add;
        c.InvalidNow();
    }

    protected void OnDestroy()
    {
        base.CallMethod("OnDestroy", null);
    }

    protected override void CommitData()
    {
        base.CallMethod("CommitData", null);
        // Runs the named "CommitData" handler before the base version.
        base.CommitData();
    }

}
