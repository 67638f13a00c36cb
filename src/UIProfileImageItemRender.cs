/*
 * Renders one avatar choice. mData is a boxed hero id shown as sprite "h" plus the id, and a click
 * reports "Select" with that id.
 */
using UnityEngine;

public class UIProfileImageItemRender : UIItemRenderer
{
    private bool mIsCurrent;

    protected override void CommitData()
    {
        if (mData != null)
        {
            string name = "h" + (int)mData;
            mIsCurrent = ModelManager.GetModel<GlobalModel>().User.avatarID == (int)mData;
            UnityHelper.GetSprite(transform, "image").spriteName = name;
            // Only the user's current avatar turns the toggle on; other items keep whatever toggle
            // value they had.
            if (mIsCurrent)
                GetComponent<UIToggle>().value = mIsCurrent;
        }
    }

    private void OnClick()
    {
        if (eventHandler != null)
            eventHandler("Select", (int)mData);
    }
}
