/*
 * Renders one selectable icon part and reports clicks on it. Every click raises "changeIcon" with
 * the bound data. CommitData toggles the selection marker, picks the sprite, and shows the level
 * requirement label only for entries flagged isAccord.
 */
using System;
using UnityEngine;

public class UIFamilyIconPartItemRenderer : UIItemRenderer
{
    private UISprite SprIcon;

    private UISprite SprSelected;

    private UILabel mLblAccord;

    private UILabel mLblIndex;

    protected override void Start()
    {
        this.SprIcon = UnityHelper.GetSprite(base.transform, "icon");
        this.SprSelected = UnityHelper.GetSprite(base.transform, "selected");
        this.mLblAccord = UnityHelper.GetLabel(base.transform, "accord");
        this.mLblIndex = UnityHelper.GetLabel(base.transform, "Index");
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickIcon);
        base.Start();
    }

    private void OnClickIcon(GameObject go)
    {
        base.eventHandler.Invoke("changeIcon", this.mData);
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindFamilyIcon = mData as FamilyIconData;
            if (bindFamilyIcon.isSelected)
            {
                this.SprSelected.gameObject.SetActive(true);
            }
            else
            {
                this.SprSelected.gameObject.SetActive(false);
            }
            // The sprite name joins part and index, so pos 2 with index 5 gives "2_5". The crest
            // sprites in the family list rows follow the same pattern.
            this.SprIcon.spriteName = bindFamilyIcon.pos + "_" + bindFamilyIcon.index;
            this.mLblIndex.text = bindFamilyIcon.index.ToString();
            if (bindFamilyIcon.isAccord)
            {
                this.mLblAccord.gameObject.SetActive(true);
                // lvOpen fills the first placeholder of the localized level template.
                this.mLblAccord.text = string.Format(XmlModel.GetLanguage("family_iconLevel"), bindFamilyIcon.lvOpen);
            }
            else
            {
                this.mLblAccord.gameObject.SetActive(false);
            }
        }
    }
}
