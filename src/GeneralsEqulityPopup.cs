/*
 * Shows a popup of inventory items the selected hero can learn and lets the player learn the one
 * shown. Start builds the list through itemData, which filters GlobalModel.Items and pads the list
 * to 16 cells, shows the first entry in the detail view, and sends cell clicks to OnChooseItem.
 * Learning asks for confirmation, then calls GeneralsModel.ItemLearn. The model's "SkillTuFei"
 * notification closes the popup, and Close removes that observer.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsEqulityPopup : UIAutoCommitBehaviour
{
    UIListLayoutTiled mListContent;
    GlobalModel mGlobalModel;
    GeneralsModel mModel;
    UIButton mBtnBack;
    /// <summary>
    /// Id of the item in the detail view, which OnClickLearn and the confirm callback use.
    /// </summary>
    int currentId;
    UIButton mBtnLearn;
    float hero_panel_phy_att;
    float hero_panel_phy_def;
    float hero_panel_magic_att;
    float hero_panel_magic_def;
    float hero_panel_hp;
    float hero_panel_miss;
    float hero_panel_hit;
    float hero_panel_crit;
    float hero_panel_cat;
    ItemDescView mItemDesc;
    ItemValue mCurValue;
    ListCollection mItemList;
    UIItemItemRenderer mItem;

    UILabel mLblTitle,mLblNull;

    protected override void Start()
    {
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mModel = ModelManager.GetModel<GeneralsModel>();
        // Any "SkillTuFei" notification closes the popup; the observer is removed again in Close.
        mModel.AddObserver("SkillTuFei", UpdateSkillDesc);
        mBtnBack = UnityHelper.GetButton(transform, "Back");
        EventDelegate.Add(mBtnBack.onClick, Close);

        mBtnLearn = UnityHelper.GetButton(transform, "Learn");
        EventDelegate.Add(mBtnLearn.onClick, OnClickLearn);
        UnityHelper.GetLabel(mBtnLearn, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_learn");

        mLblTitle = UnityHelper.GetLabel(transform, "nameBg/Label");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_changskill");
        mLblNull = UnityHelper.GetLabel(transform, "bg/Label");
        mLblNull.text = XmlModel.GetLanguage("generalsHeroPopu_wujineng");

        mItem = UnityHelper.Get<UIItemItemRenderer>(transform, "ItemDescView/Item");
        mItemDesc = UnityHelper.GetObject(transform, "ItemDescView").GetComponent<ItemDescView>();
        mItemList = new ListCollection();
        mListContent = UnityHelper.Get<UIListLayoutTiled>(transform, "ItemListPanel/Layout");
        mListContent.ItemRenderer = AssetManager.LoadAtModule("ItemItemRender", "Controls");
        // itemData also sets the learn button and the detail view, so mItem and mBtnLearn must be
        // fetched before this line.
        mListContent.DataProvider = itemData(mGlobalModel.Items);
        mListContent.EventHandler = OnChooseItem;
        base.Start();
    }
    private ListCollection itemData(List<ItemValue> value)
    {
        // Without a selected hero the list is neither cleared nor filtered, and only padding is
        // added.
        if (mGlobalModel.selectHero != null)
        {
            XmlHero hero = XmlModel.Get<XmlHero>(mGlobalModel.selectHero.hero.hero_id);
            mItemList.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                XmlEquip equip = XmlModel.Get<XmlEquip>(value[i].item_id);
                // An item is kept when its first career equals the hero's arms_id as text, its
                // quality does not exceed the hero's, its item_type is 2 and it is not temporary.
                if (equip.careers[0] == hero.arms_id.ToString() && value[i].quality_id <= mGlobalModel.selectHero.hero.quality_id && value[i].item_type == 2 && !value[i].isTemp)
                {
                    mItemList.Add(value[i]);
                }
            }

        }
        // Pads the grid to 16 cells. For example, 5 matches get 11 empty cells with item_id 0 and
        // num 0 to 10.
        int count = 16 - mItemList.Count;
        if (mItemList.Count < 16)
        {

            for (int i = 0; i < count; i++)
            {
                ItemValue item = new ItemValue();
                item.num = i;
                item.item_id = 0;
                mItemList.Add(item);
            }
        }


        // Index 0 is a real item if any matched, and otherwise a padding cell. In that case the
        // learn button is disabled and the detail item hidden.
        ItemValue temp = mItemList[0] as ItemValue;

        if (temp.item_id == 0)
        {
            mBtnLearn.isEnabled = false;
            mItem.gameObject.SetActive(false);
        }
        else
        {
            mBtnLearn.isEnabled = true;
            mItem.gameObject.SetActive(true);
        }
        SetGridData(mItemList[0] as ItemValue);
        mLblNull.gameObject.SetActive(mItemList.Count <= 0);
        return mItemList;
    }

    private void SetGridData(ItemValue data)
    {
        // Padding cells, which have id 0, are ignored, so clicking an empty cell keeps the
        // previous detail and currentId.
        if (data.item_id > 0)
        {
            data.isSelect = false;
            mItemDesc.SetData(data, 0);
            mItem.Data = data;
            currentId = data.item_id;
        }
    }
    protected override void CommitData()
    {
        base.CommitData();
    }

    /// <summary>
    /// SetGridData runs first and clears isSelect, then UpdateSelected marks the new entry and
    /// redraws the old and new cells.
    /// </summary>
    private void OnChooseItem(string type, object data)
    {
        ItemValue value = (ItemValue)data;
        SetGridData(value);
        UpdateSelected(value);
    }


    public void UpdateSelected(ItemValue value)
    {
        if (mCurValue != value)
        {
            if (mCurValue != null)
            {
                mCurValue.isSelect = false;
                mItemList.UpdateItem(mCurValue);
            }
            mCurValue = value;
            mCurValue.isSelect = true;
            mItemList.UpdateItem(mCurValue);
        }
    }

    private void OnClickLearn()
    {
        XmlEquip equip = XmlModel.Get<XmlEquip>(currentId);
        // The confirm text takes the item's quality and name, and delight handles the answer.
        Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_skillTip"), equip.quality, equip.item_name), null, 3, null, delight);
    }

    private void delight(uint delait)
    {
        // Only button result 1 sends the learn request for the selected hero and currentId.
        if (delait == 1)
        {
            mModel.ItemLearn(mGlobalModel.selectHero.hero.hero_id, currentId);


        }
    }
    

    private void UpdateSkillDesc(object data)
    {
        Close();
    }

    public static void Show(Transform parent)
    {

        GameObject source = AssetManager.LoadAtModule("GeneralsEqulityPopup","Generals");
        GameObject go = Object.Instantiate(source) as GameObject;
        PopupManager.AddPopup(go, true, true, null);
    }

    /// <summary>
    /// The observer is removed here because the class has no OnDestroy.
    /// </summary>
    private void Close()
    {
        PopupManager.RemovePopup(this.gameObject, true);
        if (mModel != null)
        {
            mModel.RemoveObserver("SkillTuFei", UpdateSkillDesc);
        }

    }
}
