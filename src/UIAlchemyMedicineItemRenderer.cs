/*
 * Renders one XmlAlchemySynthesis recipe row with four material slots, filled the same way as the
 * medicine popup. CommitData fills the slots and then calls GetStatus. GetStatus shows the make
 * pair of buttons only when every material is stocked; otherwise it shows the rob and material
 * pair. Each button plays the click sound and emits its own event name with the row's data to the
 * list's eventHandler.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIAlchemyMedicineItemRenderer : UIItemRenderer
{
    private AlchemyModel mModel;
    private UISprite mSprIcon;
    private UILabel mLblName;
    private UILabel mLblMake;
    private UILabel mLblMakeSP;
    private UILabel mLblRob;
    private UILabel mLblMaterial;
    private UIButton mBtnMake;
    private UIButton mBtnMakeSP;
    private UIButton mBtnRob;
    private UIButton mBtnMaterial;
    private List<UIAlchemyMedicineItemItemRenderer> mListItemRender;


    protected override void Start()
    {
        mModel = ModelManager.GetModel<AlchemyModel>();
        mSprIcon = UnityHelper.GetSprite(transform, "icon"); ;
        mLblName = UnityHelper.GetLabel(transform, "Name");
        mLblMake = UnityHelper.GetLabel(transform, "Btn_make/Label");
        mLblMakeSP = UnityHelper.GetLabel(transform, "Btn_makeSP/Label");
        mLblRob = UnityHelper.GetLabel(transform, "Btn_rob/Label");
        mLblMaterial = UnityHelper.GetLabel(transform, "Btn_material/Label");

        mLblMake.text = XmlModel.GetLanguage("alchemy_medicineMake1");
        mLblMakeSP.text = XmlModel.GetLanguage("alchemy_medicineMake2");
        mLblRob.text = XmlModel.GetLanguage("alchemy_medicineRob");
        mLblMaterial.text = XmlModel.GetLanguage("alchemy_medicineMaterial");

        mBtnMake = UnityHelper.GetButton(transform, "Btn_make");
        mBtnMakeSP = UnityHelper.GetButton(transform, "Btn_makeSP");
        mBtnRob = UnityHelper.GetButton(transform, "Btn_rob");
        mBtnMaterial = UnityHelper.GetButton(transform, "Btn_material");

        EventDelegate.Add(mBtnMake.onClick, OnClickMake);
        EventDelegate.Add(mBtnMakeSP.onClick, OnClickMakeSP);
        EventDelegate.Add(mBtnRob.onClick, OnClickRob);
        EventDelegate.Add(mBtnMaterial.onClick, OnClickMaterial);

        mListItemRender = new List<UIAlchemyMedicineItemItemRenderer>();
        for (int i = 1; i < 5; i++)
        {
            // Slots come from children "item1" to "item4", so a recipe can hold at most four
            // entries.
            mListItemRender.Add(UnityHelper.Get<UIAlchemyMedicineItemItemRenderer>(transform, "item/item" + i));
        }
        base.Start();
    }

    private void OnClickMake()
    {
        AudioManager.PlayButtonSound();
        eventHandler("make", mData);
    }

    private void OnClickMakeSP()
    {
        AudioManager.PlayButtonSound();
        eventHandler("makeSP", mData);
    }

    private void OnClickRob()
    {
        AudioManager.PlayButtonSound();
        eventHandler("rob", mData);
    }

    private void OnClickMaterial()
    {
        AudioManager.PlayButtonSound();
        eventHandler("material", mData);
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            XmlAlchemySynthesis xml = mData as XmlAlchemySynthesis;
            mSprIcon.spriteName = xml.item_icon.ToString();
            mLblName.text = xml.item_name;

            string[] arr = xml.synthetic_consumption.Split('|');
            for (int i = 0; i < arr.Length; i++)
            {
                mListItemRender[i].Data = arr[i];
            }
            // Blanks the leftover slots. For example, with 3 entries, slot 3 gets an empty string.
            for (int i = 0; i < 4 - arr.Length; i++)
            {
                mListItemRender[arr.Length + i].Data = string.Empty;
            }
            GetStatus();
        }
    }

    /// <summary>
    /// Reparses the recipe and counts the entries where owned &gt;= needed. Every entry must carry
    /// numeric fields 1 and 2, or int.Parse throws.
    /// </summary>
    private void GetStatus()
    {
        XmlAlchemySynthesis xml = mData as XmlAlchemySynthesis;
        string[] arr = xml.synthetic_consumption.Split('|');
        int num = 0;
        for (int i = 0; i < arr.Length; i++)
        {
            int myNum = 0;
            int needNum = 0;
            string[] str = arr[i].Split('_');
            myNum = mModel.GetMaterialNum(int.Parse(str[1]));
            needNum = int.Parse(str[2]);
            if (myNum >= needNum)
            {
                num++;
            }
        }

        // All four buttons are hidden first, so a recycled row does not keep buttons from its
        // previous data.
        mBtnMake.gameObject.SetActive(false);
        mBtnMakeSP.gameObject.SetActive(false);
        mBtnRob.gameObject.SetActive(false);
        mBtnMaterial.gameObject.SetActive(false);
        // For example, with 3 materials of which 2 are stocked, num is 2 < 3, so rob and material
        // are shown.
        if (num >= arr.Length)
        {
            mBtnMake.gameObject.SetActive(true);
            mBtnMakeSP.gameObject.SetActive(true);
        }
        else
        {
            mBtnRob.gameObject.SetActive(true);
            mBtnMaterial.gameObject.SetActive(true);
        }
    }
}
