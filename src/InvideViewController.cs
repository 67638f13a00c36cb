/*
 * Switches the invite window between its invite-friend and enter-code subviews using two toggles.
 * Start selects the invite toggle and localizes both labels. Each handler acts only for the toggle
 * that became selected, showing its own subview and hiding the other.
 */
using UnityEngine;

/// <summary>
/// 邀请好友界面
/// </summary>
public class InvideViewController : Controller
{
    private GameObject mInvideFriendView;
    private GameObject mEnterCodeView;

    //初始化
    protected override void Start()
    {
        UIToggle invideBtn = UnityHelper.Get<UIToggle>(transform, "background/InvideFriend");
        // The window starts with the invite tab selected.
        invideBtn.value = true;
        UILabel invideLabel = UnityHelper.Get<UILabel>(transform, "background/InvideFriend/Label");
        invideLabel.text = XmlModel.GetLanguage("invide_invidefriend");

        UILabel enterCodeLabel = UnityHelper.Get<UILabel>(transform, "background/EnterCode/Label");
        enterCodeLabel.text = XmlModel.GetLanguage("invide_writecode");

        mInvideFriendView = UnityHelper.GetObject(transform, "background/window/InvideFriendView");
        mEnterCodeView = UnityHelper.GetObject(transform, "background/window/EnterCodeView");

        base.Start();
    }

    /// <summary>
    /// 展示邀请界面
    /// </summary>
    /// <param name="isSelect"></param>
    public void OnInvideFriend(bool isSelect)
    {
        // Deselection callbacks are ignored, so a tab switch plays the sound and swaps the views
        // once, from the newly selected toggle.
        if (isSelect)
        {
            AudioManager.PlayButtonSound();
            mInvideFriendView.SetActive(true);
            mEnterCodeView.SetActive(false);
        }
    }

    /// <summary>
    /// 输入好友验证玛
    /// </summary>
    /// <param name="isSelect"></param>
    public void OnEnterCode(bool isSelect)
    {
        if (isSelect)
        {
            AudioManager.PlayButtonSound();
            mEnterCodeView.SetActive(true);
            mInvideFriendView.SetActive(false);
        }
    }
}
