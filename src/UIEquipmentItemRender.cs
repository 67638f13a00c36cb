/*
 * Renders one equipment cell from either an ItemValue or an "id_count" string, passing an item
 * string to a nested UIItemItemRenderer for the icon. Clicking the cell raises "Select" with
 * mItemValue.
 */
using UnityEngine;

public class UIEquipmentItemRender : UIItemRenderer
{
    private ItemValue mItemValue;

    private UILabel mlblName;

    private UILabel mlblLv;

    private UILabel mLblEquipment;

    private UIItemItemRenderer mItemrender;

    protected override void Start()
    {
        this.mlblName = UnityHelper.GetLabel(this.transform, "lblName");
        this.mlblLv = UnityHelper.GetLabel(this.transform, "lblLv");
        this.mItemrender = UnityHelper.Get<UIItemItemRenderer>(this.transform, "ItemItemRender");
        UIEventListener.Get(this.gameObject).onClick = OnClickItem;

        mLblEquipment = UnityHelper.GetLabel(this.transform, "IsEquipment");
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            if (mData is ItemValue)
            {
                mItemValue = mData as ItemValue;
                XmlEquip xmlEquip = XmlModel.Get<XmlEquip>(mItemValue.item_id);

                // Quality color prefix, then the name, closed by the "[-]" color end tag.
                this.mlblName.text = ColorConfig.QulityStr[xmlEquip.quality_id] + xmlEquip.item_name + "[-]";
                this.mlblLv.text = XmlModel.GetLanguage("smithy_lv2") + mItemValue.intensifyLv;
                // The nested renderer's string branch reads the id from the second part when the
                // first part is "7", and the count from the third.
                this.mItemrender.Data = "7," + mItemValue.item_id + ",1";
                // hero_id 0 leaves the marker empty; any other value shows "E".
                if (mItemValue.hero_id == 0)
                {
                    mLblEquipment.text = string.Empty;
                }
                else
                {
                    mLblEquipment.text = "E";
                }
            }
            if (mData is string)
            {
                // "500_3" puts item 500 in the icon, shows "X3" and hides the level label.
                string[] temp = mData.ToString().Split('_');
                this.mItemrender.Data = "7," + temp[0] + ",1";
                this.mlblName.text = "X" + temp[1];
                this.mlblLv.gameObject.SetActive(false);
            }
        }
    }

    void OnClickItem(GameObject go)
    {
        if (eventHandler != null)
        {
            // String data never sets mItemValue, so this passes null or the ItemValue from earlier
            // data.
            eventHandler("Select", mItemValue);
        }
    }
}
