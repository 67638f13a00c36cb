/*
 * Renders one mail's read-state icon and selection highlight from an EmailData, and reports clicks
 * as "ClickIconHead" with that data.
 */
using UnityEngine;

public class UIMailHeadItemRenderer : UIItemRenderer
{
    private UISprite mSpIcon;
    private UISprite mSpLight;

    protected override void Start()
    {
        mSpIcon = UnityHelper.GetSprite(this.transform, "icon");
        mSpLight = UnityHelper.GetSprite(this.transform, "Highlight");

        UIEventListener.Get(this.gameObject).onClick = OnClickHead;

        base.Start();
    }

    private void OnClickHead(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler.Invoke("ClickIconHead", mData);
        }
    }

    protected override void CommitData()
    {
        if(mData != null)
        {
            EmailData iconData = mData as EmailData;
            // An unread value of 0 shows the unread sprite and 1 shows the read sprite; any other
            // value leaves the sprite as it was.
            if(iconData.emailValue.unread == 0)
            {
                mSpIcon.spriteName = "unread";
            }
            else if(iconData.emailValue.unread == 1)
            {
                mSpIcon.spriteName = "read";
            }
            if(iconData.isSelect)
            {
                mSpLight.gameObject.SetActive(true);
            }
            else
            {
                // The highlight is switched on or off on every commit, following isSelect.
                mSpLight.gameObject.SetActive(false);
            }
        }
    }
}
