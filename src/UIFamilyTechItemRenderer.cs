/*
 * Renders one tech icon and reports clicks on it. The icon sprite is named after the tech id. A
 * click raises "changeIcon" only when the entry is not already selected, so clicking the selected
 * tech does nothing.
 */
using UnityEngine;

public class UIFamilyTechItemRenderer : UIItemRenderer
{
    private UISprite SprIcon;

    private UISprite SprSelected;

    protected override void Start()
    {
        this.SprIcon = UnityHelper.GetSprite(base.transform, "Icon");
        this.SprSelected = UnityHelper.GetSprite(base.transform, "Selected");
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickIcon);
        base.Start();
    }

    private void OnClickIcon(GameObject go)
    {
        if ((this.mData as FamilyTechData).isSelected)
        {
            return;
        }
        base.eventHandler.Invoke("changeIcon", this.mData);
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindTechData = mData as FamilyTechData;
            if (bindTechData.isSelected)
            {
                this.SprSelected.gameObject.SetActive(true);
            }
            else
            {
                this.SprSelected.gameObject.SetActive(false);
            }
            // For example, tid 1203 uses the sprite "1203".
            this.SprIcon.spriteName = bindTechData.techValue.tid.ToString();
        }
    }
}
