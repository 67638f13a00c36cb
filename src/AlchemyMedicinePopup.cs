/*
 * Lets the player craft one medicine at one of three grades. A single shared instance is reused
 * across Show calls. Show creates the popup only when none exists, then replaces mData and
 * invalidates it. CommitData fills the icon, the name, the user's gold and the four material slots
 * from the recipe. Each grade button sends RequestMakeMedicine with grade 1, 2 or 3 and then
 * closes. Close clears the shared instance, so the next Show builds a fresh popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlchemyMedicinePopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// Static handle to the open popup. It is null whenever no popup is open.
    /// </summary>
    public static AlchemyMedicinePopup mInstance = null;
    private AlchemyModel mModel;
    private XmlAlchemySynthesis mData;
    private UILabel mLblTitle;
    private UILabel mLblName;
    private UILabel mLblDesc;
    private UILabel mLblDiamondNum;
    private UILabel mLblNormal;
    private UILabel mLblHight;
    private UILabel mLblSpecial;
    private UILabel mLblBtnDesc1;
    private UILabel mLblBtnDesc2;

    private UISprite mSprIcon;
    private UIButton mBtnClose;

    private UIButton mBtnNormal;
    private UIButton mBtnHight;
    private UIButton mBtnSpecial;
    /// <summary>
    /// Holds the four material slots, taken from children "item1" to "item4".
    /// </summary>
    private List<UIAlchemyMedicineItemItemRenderer> listRender;
    protected override void Start()
    {
        mModel = ModelManager.GetModel<AlchemyModel>();
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblName = UnityHelper.GetLabel(transform, "Left/Name");
        mLblDesc = UnityHelper.GetLabel(transform, "Left/Desc/Label");
        mLblDiamondNum = UnityHelper.GetLabel(transform, "Left/DiamondNum");
        mLblNormal = UnityHelper.GetLabel(transform, "Right/Btn_normal/Label");
        mLblHight = UnityHelper.GetLabel(transform, "Right/Btn_hight/Label");
        mLblSpecial = UnityHelper.GetLabel(transform, "Right/Btn_special/Label");
        mLblBtnDesc1 = UnityHelper.GetLabel(transform, "Right/Desc_hight");
        mLblBtnDesc2 = UnityHelper.GetLabel(transform, "Right/Desc_special");

        mLblTitle.text = XmlModel.GetLanguage("alchemy_medicinePopTitle");
        mLblDesc.text = XmlModel.GetLanguage("alchemy_medicinePopDesc");
        mLblNormal.text = XmlModel.GetLanguage("alchemy_medicinePopNormal");
        mLblHight.text = XmlModel.GetLanguage("alchemy_medicinePopHight");
        mLblSpecial.text = XmlModel.GetLanguage("alchemy_medicinePopSpecial");
        mLblBtnDesc1.text = XmlModel.GetLanguage("alchemy_medicinePopHightCost");
        mLblBtnDesc2.text = XmlModel.GetLanguage("alchemy_medicinePopSpecialCost");

        mSprIcon = UnityHelper.GetSprite(transform, "Left/Icon");
        mBtnClose = UnityHelper.GetButton(transform, "Btn_close");


        mBtnNormal = UnityHelper.GetButton(transform, "Right/Btn_normal");
        mBtnHight = UnityHelper.GetButton(transform, "Right/Btn_hight");
        mBtnSpecial = UnityHelper.GetButton(transform, "Right/Btn_special");

        EventDelegate.Add(mBtnClose.onClick, Close);
        EventDelegate.Add(mBtnNormal.onClick, OnClickNormal);
        EventDelegate.Add(mBtnHight.onClick, OnClickHight);
        EventDelegate.Add(mBtnSpecial.onClick, OnClickSpecial);

        listRender = new List<UIAlchemyMedicineItemItemRenderer>();
        for (int i = 1; i < 5; i++)
        {
            listRender.Add(UnityHelper.Get<UIAlchemyMedicineItemItemRenderer>(transform, "Middle/item/item" + i));
        }
        base.Start();
    }

    /// <summary>
    /// Each grade button passes the recipe's item_id with its grade number and then closes the
    /// popup at once.
    /// </summary>
    private void OnClickNormal()
    {
        mModel.RequestMakeMedicine(mData.item_id, 1);
        Close();
    }

    private void OnClickHight()
    {
        mModel.RequestMakeMedicine(mData.item_id, 2);
        Close();
    }

    private void OnClickSpecial()
    {
        mModel.RequestMakeMedicine(mData.item_id, 3);
        Close();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mSprIcon.spriteName = mData.item_icon.ToString();
            mLblName.text = mData.item_name;
            // Shows the user's gold total, not the recipe cost.
            mLblDiamondNum.text = " x " + GlobalModel.GetUser().gold;

            // The recipe string holds up to four '|'-separated material entries, one per slot;
            // more entries would index past the list.
            string[] arr = mData.synthetic_consumption.Split('|');
            for (int i = 0; i < arr.Length; i++)
            {
                listRender[i].Data = arr[i];
            }
            // Clears the unused slots. For example, with 2 entries slots 0 and 1 get data, and
            // this loop runs 4-2=2 times to give slots 2 and 3 an empty string, which the slot
            // renderer draws as blank.
            for (int i = 0; i < 4 - arr.Length; i++)
            {
                listRender[arr.Length + i].Data = string.Empty;
            }
        }

    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    private void Close()
    {
        // Cleared before removal so Show and Hide stop using this instance.
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    public static void Show(XmlAlchemySynthesis data, TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject asset = AssetManager.LoadAtModule("AlchemyMedicinePopup", "Alchemy");
            GameObject popup = GameObject.Instantiate(asset) as GameObject;
            mInstance = popup.GetComponent<AlchemyMedicinePopup>();
            mInstance.Open(parent);
        }
        // Runs both on first creation and on reuse, so a second Show just swaps the recipe shown.
        mInstance.mData = data;
        mInstance.InvalidNow();
    }

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }

    protected void OnDestroy()
    {
    }
}
