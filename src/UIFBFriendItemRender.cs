/*
 * List item for one friend in the invite list. mData is read as the friend's name, and each click
 * sends "Select" to the list's event handler with that name and the toggle's current state.
 */
using UnityEngine;

/// <summary>
/// FB好友选择项
/// </summary>
public class UIFBFriendItemRender : UIItemRenderer
{
    private FBFriendValue mFriendValue;
    private UIToggle mToggle;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mFriendValue = new FBFriendValue();
        mToggle = gameObject.GetComponent<UIToggle>();
        base.Start();

        mFriendValue.name = mData as string;

        UILabel lbName = UnityHelper.GetLabel(transform, "lbName");
        lbName.text = mFriendValue.name;

        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    /// <summary>
    /// 点击item的回调
    /// </summary>
    /// <param name="go"></param>
    private void OnClickItem(GameObject go)
    {
        if (eventHandler != null)
        {
            // The same FBFriendValue instance is sent on every click, with isSelect refreshed
            // first.
            mFriendValue.isSelect = mToggle.value;
            eventHandler("Select", mFriendValue);
        }
    }
}
