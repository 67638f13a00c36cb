/*
 * Shows a popup of culture items, meaning inventory entries with item_type 4 that are not
 * temporary, split over three tabs, and lets the player use them, compound them or open the shop.
 * Start wires the buttons, labels and tab toggles, fills three fixed four-entry lists in
 * GetAllCultureItem, then binds the list view so that clicks reach ClickItemReturn and
 * UpdateSelected. The selected entry mCurItem and its remembered count curUpNum are shared by the
 * use and compound handlers and by the model callbacks. Use and compound requests go to
 * GeneralsModel, and its observer callbacks report the outcome, lower the shown count through
 * checkIfDelete and, after a use, close the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsCulturePopup : UIAutoCommitBehaviour
{
    GlobalModel mModel;
    GeneralsModel mGeneralsModel;
    UIButton mBtnClose;
    UIButton mBtnUse,
             mBtnShop,
             mBtnCombound;
    UILabel mLblOne, mLblTwo, mLblThree, mLblFour, mLblShow, mLblTitle;
    UIToggle mTabCommand,
             mTabStrength,
             mTabIntelligences;
    /// <summary>
    /// One list per tab. After GetAllCultureItem each holds exactly four entries, in a fixed id
    /// order, and the player's owned items replace the matching placeholders.
    /// </summary>
    ListCollection mCommandData,
                   mStrengthData,
                   mIntenlligencesData;
    UIListContent mListContent;
    /// <summary>
    /// The entry the player last clicked, or null before any click. Its item_id and num drive the
    /// button states, the effect label and the use and compound requests.
    /// </summary>
    ItemValue mCurItem;
    
    public GeneralsCulturePopup()
    {

    }


    protected override void Start()
    {
        // Both models are fetched first because the observers, GetAllCultureItem and the click
        // handlers all read them.
        mModel = ModelManager.GetModel<GlobalModel>();
        mGeneralsModel = ModelManager.GetModel<GeneralsModel>();
        //监听使用药品回调
        mGeneralsModel.AddObserver("TurnOnMedicamentCallBack", UseItemCallBack);
        //监听合成药品回调
        mGeneralsModel.AddObserver("CombaindMedicamentCallBack", ConbaindMedicamentCallBack);

        mBtnClose = UnityHelper.GetButton(transform, "btnClose");
        EventDelegate.Add(mBtnClose.onClick, Close);

        mBtnUse = UnityHelper.GetButton(transform, "Btn_use");
        EventDelegate.Add(mBtnUse.onClick, ClickUseMedicament);
        UnityHelper.GetLabel(mBtnUse,"Label").text = XmlModel.GetLanguage("bag_use");

      

        mBtnCombound = UnityHelper.GetButton(transform, "Btn_up");
        EventDelegate.Add(mBtnCombound.onClick, ClickCommbindMedicament);
        UnityHelper.GetLabel(mBtnCombound, "Label").text = XmlModel.GetLanguage("smithy_compose");

        mBtnShop = UnityHelper.GetButton(transform, "Btn_shop");
        EventDelegate.Add(mBtnShop.onClick, ClickGoToShop);
        UnityHelper.GetLabel(mBtnShop, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_shop");
            
                       

        mLblOne = UnityHelper.GetLabel(transform, "OneLevel");
        mLblOne.text = XmlModel.GetLanguage("generalsHeroPopu_1");

        mLblTwo = UnityHelper.GetLabel(transform, "TwoLevel");
        mLblTwo.text = XmlModel.GetLanguage("generalsHeroPopu_2");

        mLblThree = UnityHelper.GetLabel(transform, "ThreeLevel");
        mLblThree.text = XmlModel.GetLanguage("generalsHeroPopu_3");

        mLblFour = UnityHelper.GetLabel(transform, "FourLevel");
        mLblFour.text = XmlModel.GetLanguage("generalsHeroPopu_4");

        mLblShow = UnityHelper.GetLabel(transform, "Add");

        mLblTitle = UnityHelper.GetLabel(transform, "title");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_yaoji");


        mTabCommand = UnityHelper.Get<UIToggle>(transform, "Menu/TabCommand");

        EventDelegate.Add(mTabCommand.onChange, UpdateCommandTapData);
        UnityHelper.GetLabel(mTabCommand, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_commanders");

        mTabStrength = UnityHelper.Get<UIToggle>(transform, "Menu/TabStrength");
        EventDelegate.Add(mTabStrength.onChange, UpdateStrengthTapData);
        UnityHelper.GetLabel(mTabStrength, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_intelligences");

        mTabIntelligences = UnityHelper.Get<UIToggle>(transform, "Menu/TabIntelligence");
        EventDelegate.Add(mTabIntelligences.onChange, UpdateIntelligencesTapData);
        UnityHelper.GetLabel(mTabIntelligences, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_strengths");

        // The lists must exist before GetAllCultureItem runs, because that method clears and
        // refills them.
        mCommandData = new ListCollection();
        mStrengthData = new ListCollection();
        mIntenlligencesData = new ListCollection();

        //获得所有培养道具
        GetAllCultureItem();

        // The list view is bound only after the data is built, but DataProvider is set only by the
        // tab handlers when a toggle turns on.
        mListContent = UnityHelper.Get<UIListContent>(transform, "ScrollView/ListContent");
        mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralsCultureItemRenderer", "Generals");
        // The list view passes the clicked entry's ItemValue as data.
        mListContent.eventHandler = ClickItemReturn;
        // The base Start runs last, after every widget, list and handler has been set up.
        base.Start();
    }
    
    /// <summary>
    /// Removes both observers so the model stops calling into this popup once it is gone. The null
    /// check covers a popup destroyed before Start assigned the model.
    /// </summary>
    void OnDestroy()
    {
        if (mGeneralsModel != null)
        {
            mGeneralsModel.RemoveObserver("TurnOnMedicamentCallBack", UseItemCallBack);
            mGeneralsModel.RemoveObserver("CombaindMedicamentCallBack", ConbaindMedicamentCallBack);
        }
    }	
	
	//============================================================
    //接口
    public static void Show(GeneralsCultureData data, Transform parent)
    {
        // Loads and instantiates the prefab and registers it with PopupManager, then copies the
        // slot into pos. isPosData becomes true when data.itemId is above 0; for example, itemId 0
        // leaves it false, and only then can ClickUseMedicament offer the confirm dialog.
        GameObject source = AssetManager.LoadAtModule("GeneralsCulturePopup", "Generals");
        GameObject o = (GameObject)Object.Instantiate(source);
        GeneralsCulturePopup script = o.GetComponent<GeneralsCulturePopup>();
        
        PopupManager.AddPopup(o, true, true, null);
        script.pos = data.pos;
        script.isPosData = data.itemId > 0;
    }

    //============================================================
    //功能方法
    
    //响应子物体点击事件
    private void ClickItemReturn(string type, object data)
    {

        // The as cast gives null for any data that is not an ItemValue.
        ItemValue mdata = data as ItemValue;
        // Each toggle is tested on its own, so the click is applied to the list of every tab whose
        // toggle reads true.
        if (mTabCommand.value)
        {
            UpdateSelected(mdata, mCommandData);
        }

        if (mTabStrength.value)
        {
            UpdateSelected(mdata, mStrengthData);
        }

        if (mTabIntelligences.value)
        {
            UpdateSelected(mdata, mIntenlligencesData);
        }
    }
    //刷新子物体选中
    public void UpdateSelected(ItemValue value,ListCollection listCollection)
    {
        // Clicking the entry that is already selected changes nothing.
        if (mCurItem != value)
        {
            // The old entry is deselected and redrawn in the list passed in, before the new one is
            // marked.
            if (mCurItem != null)
            {
                mCurItem.isSelect = false;
                listCollection.UpdateItem(mCurItem);
            }
            mCurItem = value;
            mCurItem.isSelect = true;
            listCollection.UpdateItem(mCurItem);
            //按钮刷新
            if (mCurItem == null)
            {
                mBtnCombound.isEnabled = false;
                mBtnUse.isEnabled = false;
            }
                
            else
            {
                // Compounding needs at least two of the item and an item_id below 12030088. For
                // example, num 2 with id 12030064 enables it, while num 2 with id 12030090, or num
                // 1 with any id, disables it.
                if (mCurItem.num > 1 && mCurItem.item_id < 12030088)
                    mBtnCombound.isEnabled = true;
                else
                    mBtnCombound.isEnabled = false;
                // Using needs at least one copy of the item.
                mBtnUse.isEnabled = mCurItem.num > 0;
            }

            // contains_content is split on '_'. Field 1 picks the stat text and field 2 is the
            // amount, so fields "3" and "10" show the strengths text followed by " + 10". Any
            // other field 1 leaves the label as it was.
            XmlEquip equip = XmlModel.Get<XmlEquip>(mCurItem.item_id);
            string[] effects = equip.contains_content.Split('_');

            switch (effects[1])
            {
                case "1": mLblShow.text = XmlModel.GetLanguage("generalsHeroPopu_commanders") + " + " + effects[2];break;
                case "2": mLblShow.text = XmlModel.GetLanguage("generalsHeroPopu_intelligences") + " + " + effects[2]; break;
                case "3": mLblShow.text = XmlModel.GetLanguage("generalsHeroPopu_strengths") + " + " + effects[2]; break;
                    
            }
            // The count at selection time is stored so that checkIfDelete can tell whether num has
            // changed since then.
            curUpNum = mCurItem.num;

        }
    }
    
    /// <summary>
    /// Slot passed to TurnOnMedicament; Show sets it from the caller's data.
    /// </summary>
    int pos;
    /// <summary>
    /// Set by Show when the caller's data has a positive itemId. While it is true, using shows
    /// message 2_37 and never sends a request.
    /// </summary>
    bool isPosData;
    /// <summary>
    /// Copy of mCurItem.num taken when the entry is chosen or after each local decrement.
    /// </summary>
    int curUpNum;

    //关闭
    void Close()
    {
        // Shared exit for the close button, the shop button and a completed use.
        PopupManager.RemovePopup(gameObject, true);
    }
    //使用药品
    void ClickUseMedicament()
    {
        // The hero's name and the item's name fill the confirm text. The quality check uses the
        // hero's current quality_id.
        XmlHero hero = XmlModel.Get<XmlHero>(mModel.selectHero.hero.hero_id);
        XmlEquip equip = XmlModel.Get<XmlEquip>(mCurItem.item_id);
        
        // The hero's quality plus one must reach the item's quality. For example, hero quality 2
        // allows item quality 3 (3 >= 3), but item quality 4 gives message 2_38.
        if (mModel.selectHero.hero.quality_id + 1 >= equip.quality_id && !isPosData)
        {
            Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_medicainUse"),hero.name,equip.item_name), string.Empty, 3, null, delew);
        }
        else if (isPosData)
        {
            LabelAlert.Show(XmlModel.GetLanguage("2_37"));
        }
        else
        {
            LabelAlert.Show(XmlModel.GetLanguage("2_38"));
        }
    }

    /// <summary>
    /// Alert callback. Only button result 1 sends the request, and the result comes back through
    /// UseItemCallBack.
    /// </summary>
    private void delew(uint detail)
    {
        if (detail == 1)
        {
            mGeneralsModel.TurnOnMedicament(mModel.selectHero.hero.hero_id, mCurItem.item_id, pos);

        }
    }
    //合成药品
    void ClickCommbindMedicament()
    {
        // Sends the current item id. The outcome arrives in ConbaindMedicamentCallBack.
        mGeneralsModel.compoundMedicament(mCurItem.item_id);
    }
    //去买药品
    void ClickGoToShop()
    {
        // Opens the Shop module first, then closes this popup.
        ModuleManager.Show("Shop", false);
        Close();
    }

    //按类型更新
    //============================================================
    //更新武力标签数据   
    void UpdateStrengthTapData()
    {
        // onChange fires when a toggle turns off as well as on, so only the tab that just turned
        // on rebinds the list.
        if (mTabStrength.value)
        {
            
            mListContent.DataProvider = mStrengthData;
            // An empty list disables both buttons. Otherwise the states follow mCurItem; unlike
            // UpdateSelected, compounding here checks only num > 1.
            if (mStrengthData.Count == 0)
            {
                mBtnUse.isEnabled = false;
                mBtnCombound.isEnabled = false;
            }
            else if (mCurItem != null)
            {
                mBtnUse.isEnabled = mCurItem.num > 0;
                if (mCurItem.num > 1)
                    mBtnCombound.isEnabled = true;
                else
                    mBtnCombound.isEnabled = false;
            }
            else
            {
                mBtnUse.isEnabled = false;
                mBtnCombound.isEnabled = false;
            }
        }
    }

    //更新智力标签数据
    void UpdateIntelligencesTapData()
    {
        // Same rules as the strength tab, applied to the intelligence list.
        if (mTabIntelligences.value)
        {
           
            mListContent.DataProvider = mIntenlligencesData;
            if (mIntenlligencesData.Count == 0)
            {
                mBtnUse.isEnabled = false;
                mBtnCombound.isEnabled = false;
            }
            else if (mCurItem != null)
            {
                mBtnUse.isEnabled = mCurItem.num > 0;
                if (mCurItem.num > 1)
                    mBtnCombound.isEnabled = true;
                else
                    mBtnCombound.isEnabled = false;
            }
            else
            {
                mBtnUse.isEnabled = false;
                mBtnCombound.isEnabled = false;
            }
        }
    }

    //更新统帅标签数据
    void UpdateCommandTapData()
    {
        // Same rules as the strength tab, applied to the command list.
        if (mTabCommand.value)
        {
            
            
            mListContent.DataProvider = mCommandData;
            if (mCommandData.Count == 0)
            {
                mBtnUse.isEnabled = false;
                mBtnCombound.isEnabled = false;
            }
            else if (mCurItem != null)
            {
                mBtnUse.isEnabled = mCurItem.num > 0;
                if (mCurItem.num > 1)
                    mBtnCombound.isEnabled = true;
                else
                    mBtnCombound.isEnabled = false;
            }
            else
            {
                mBtnUse.isEnabled = false;
                mBtnCombound.isEnabled = false;
            }
        }
    }

    //获得培养道具
    //============================================================
    void GetAllCultureItem()
    {
        // Collects the owned culture items before the placeholders are built.
        List<ItemValue> before = new List<ItemValue>();

        // Clearing first lets a rebuild run without duplicating entries.
        mCommandData.Clear();
        mStrengthData.Clear();
        mIntenlligencesData.Clear();

        //获得所有培养道具
        for (int i = 0; i < mModel.Items.Count; i++)
        {

            //类型为培养类的道具：item_type=4
            if (mModel.Items[i].item_type == 4 && !mModel.Items[i].isTemp)
            {
                before.Add(mModel.Items[i]);

            }

        }
        //生成统帅支持培养列表
        for (int i = 0; i < 4; i++)
        {
            // Placeholder ids follow 12030064 + i * 3 for the first three slots, giving 12030064,
            // 12030067 and 12030070, and the fourth slot is 12030090. num 0 marks an item the
            // player does not own.
            ItemValue item = new ItemValue();
            if (i != 3)
                item.item_id = 12030064 + i * 3;
            else
                item.item_id = 12030090;
            item.num = 0;
            mCommandData.Add(item); 
        }
        //生成武力支持培养列表
        for (int i = 0; i < 4; i++)
        {
            // The same pattern starting at 12030062 gives 12030062, 12030065 and 12030068, with
            // 12030088 in the fourth slot.
            ItemValue item = new ItemValue();
            if (i != 3)
                item.item_id=12030062 + i * 3;
            else
                item.item_id=12030088;
            item.num = 0;
            mStrengthData.Add(item); 

        }
        //生成智力支持培养列表
        for (int i = 0; i < 4; i++)
        {

            // Starting at 12030063 gives 12030063, 12030066 and 12030069, with 12030089 in the
            // fourth slot.
            ItemValue item = new ItemValue();
            if (i != 3)
                item.item_id = 12030063 + i * 3;
            else
                item.item_id = 12030089;
            item.num = 0;
            mIntenlligencesData.Add(item);

        }


        //初始化
        for (int i = 0; i < before.Count; i++)
        {
            // Clears any selection flag left on the inventory objects from an earlier view.
            before[i].isSelect = false;
        }
        //循环比对，进行赋予数据操作
        for (int i = 0; i < before.Count; i++)
        {
            //对统帅进行赋值
            if (before[i].item_id == 12030064 || before[i].item_id == 12030067 || before[i].item_id == 12030070 || before[i].item_id == 12030090)
            {
                for (int j = 0; j < mCommandData.Count; j++)
                {
                    
                    
                    // The placeholder is replaced by the inventory object itself, a reference and
                    // not a copy, so later num changes on the selected entry also change
                    // mModel.Items.
                    if ((mCommandData[j] as ItemValue).item_id == before[i].item_id)
                    {
                        mCommandData[j] = before[i];
                        mCommandData.UpdateItem(mCommandData[j]);
                    }
                }
                if (mCommandData.Count == 1)
                {
                    before[i].isSelect = true;
                    mCurItem = before[i];
                    curUpNum = mCurItem.num;

                    XmlEquip equip = XmlModel.Get<XmlEquip>(mCurItem.item_id);
                    string[] effects = equip.contains_content.Split('_');

                    switch (effects[1])
                    {
                        case "1": mLblShow.text = XmlModel.GetLanguage("generalsHeroPopu_commanders") + " + " + effects[2]; break;
                        case "2": mLblShow.text =   XmlModel.GetLanguage("generalsHeroPopu_intelligences") + " + " + effects[2]; break;
                        case "3": mLblShow.text  =XmlModel.GetLanguage("generalsHeroPopu_strengths") + " + " + effects[2]; break;

                    }
                }
                else
                {
                    before[i].isSelect = false;
                }
            }
            //对武力赋值
            if (before[i].item_id == 12030062 || before[i].item_id == 12030065 || before[i].item_id == 12030068 || before[i].item_id == 12030088)
            {
                for (int j = 0; j < mStrengthData.Count; j++)
                {
                    
                    
                    if ((mStrengthData[j] as ItemValue).item_id == before[i].item_id)
                    {
                        mStrengthData[j] = before[i];
                        mStrengthData.UpdateItem(mStrengthData[j]);
                    }
                }
            }
            //对智力赋值
            if (before[i].item_id == 12030063 || before[i].item_id == 12030066 || before[i].item_id == 12030069 || before[i].item_id == 12030089)
            {
                for (int j = 0; j < mIntenlligencesData.Count; j++)
                {
                    if ((mIntenlligencesData[j] as ItemValue).item_id == before[i].item_id)
                    {
                        mIntenlligencesData[j] = before[i];
                        mIntenlligencesData.UpdateItem(mIntenlligencesData[j]);
                    }
                }
            }

        }


        //按钮刷新
        if (mCurItem == null)
        {
            mBtnCombound.isEnabled = false;
            mBtnUse.isEnabled = false;
        }
        else
        {
            if (mCurItem.num > 1)
                mBtnCombound.isEnabled = true;
            else
                mBtnCombound.isEnabled = false;
            mBtnUse.isEnabled = mCurItem.num > 0;
        }

    }
    //监听合成物品回调
    //============================================================
    void ConbaindMedicamentCallBack(object data)
    {
        // data is expected to be an ItemValue array, and result[0] holds the item id and the new
        // count reported by the model.
        ItemValue[] result = data as ItemValue[];
        XmlEquip mCurEquip = XmlModel.Get<XmlEquip>(mCurItem.item_id);
        // The toast names the product of the compound, found through next_item on the current
        // item's equip record.
        XmlEquip nextEquip = XmlModel.Get<XmlEquip>(mCurEquip.next_item);

        LabelAlert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_medicainConbind"),nextEquip.item_name));

        //更新
        if (result[0].user_id != 0)
        {
            if (mTabCommand.value)
            {

                for (int i = 0; i < mCommandData.Count; i++)
                {
                    if ((mCommandData[i] as ItemValue).item_id == result[0].item_id)
                    {
                        (mCommandData[i] as ItemValue).num = result[0].num;
                        mCommandData.UpdateItem(mCommandData[i]);
                    }
                }

            }
            else if (mTabIntelligences.value)
            {
                for (int i = 0; i < mIntenlligencesData.Count; i++)
                {
                    if ((mIntenlligencesData[i] as ItemValue).item_id == result[0].item_id)
                    {
                        (mIntenlligencesData[i] as ItemValue).num = result[0].num;
                        mIntenlligencesData.UpdateItem(mIntenlligencesData[i]);
                    }
                }
            }
            else if (mTabStrength.value)
            {
                for (int i = 0; i < mStrengthData.Count; i++)
                {
                    if ((mStrengthData[i] as ItemValue).item_id == result[0].item_id)
                    {
                        (mStrengthData[i] as ItemValue).num = result[0].num;
                        mStrengthData.UpdateItem(mStrengthData[i]);
                    }
                }
            }
            // A compound costs two of the current item, so two are taken off unless num already
            // changed since selection.
            checkIfDelete(2);
        }

    }
    //监听使用药品回调
    //============================================================
    void UseItemCallBack(object data)
    {
        // The toast shows the use text followed by the stat gain in NGUI colour markup, where
        // [00ff00] starts the green and [-] ends it.
        if (mCurItem.item_id > 0)
        {

            XmlEquip equip = XmlModel.Get<XmlEquip>(mCurItem.item_id);
            string[] effects = equip.contains_content.Split('_');
            switch (effects[1])
            {
                case "1": LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_medicainUseSuc")+"[00ff00]" + XmlModel.GetLanguage("generalsHeroPopu_commander") + " + " + effects[2]+"[-]"); break;
                case "2": LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_medicainUseSuc")+"[00ff00]"+ XmlModel.GetLanguage("generalsHeroPopu_intelligence") + " + " + effects[2]+"[-]"); break;
                case "3": LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_medicainUseSuc")+"[00ff00]"+ XmlModel.GetLanguage("generalsHeroPopu_strength") + " + " + effects[2]+"[-]"); break;
            }
        }
        // One item is used, then the popup closes.
        checkIfDelete(1);
        Close();
    }
    //检测是否需要删除药品
    void checkIfDelete(int num)
    {
        // num is lowered only if it still equals the count remembered at selection, so a count the
        // model has already changed is not lowered again. For example, num 5 and curUpNum 5 with
        // num 2 become 3 and 3, but num 4 with curUpNum 5 stays 4.
        if (curUpNum == mCurItem.num)
        {
            mCurItem.num -= num;
            curUpNum = mCurItem.num;

        }



        // Only the list of the active tab redraws the changed entry.
        if (mTabCommand.value)
        {
            mCommandData.UpdateItem(mCurItem);
            
        }
        else if (mTabIntelligences.value)
        {
            mIntenlligencesData.UpdateItem(mCurItem);
        }
        else if (mTabStrength.value)
        {
            mStrengthData.UpdateItem(mCurItem);
        }


    }
}
