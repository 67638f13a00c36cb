/*
 * Popup that lets the player pick item categories and quality colors to sell, then passes the
 * choice as one string to a callback. Show sets the category through the type setter before adding
 * the popup, which can run Initialize ahead of Start. mIsInitialize keeps the lookups and button
 * bindings from running twice. Confirm builds a "types|colors" string from the toggles and always
 * closes the popup.
 */
using UnityEngine;

public class SellItemPopup : MonoBehaviour
{
    public EventHandler eventHandler;

    // 装备
    private UIToggle mEquip;
    // 技能
    private UIToggle mSkill;
    // 道具
    private UIToggle mItem;
    // 药剂
    private UIToggle mYaoJi;
    // 紫色
    private UIToggle mA;
    // 蓝色
    private UIToggle mB;
    // 绿色
    private UIToggle mC;
    // 白色
    private UIToggle mD;
    // 确定
    private UIButton mBtConfirm;
    // 取消
    private UIButton mBtCancel;

    /// <summary>
    /// Set at the end of Initialize, and checked by both Start and the type setter.
    /// </summary>
    private bool mIsInitialize;

    protected void Start()
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
    }

    protected void Initialize()
    {
        // 请选择物品品质
        UnityHelper.GetLabel(transform, "background/Label").text =
            XmlModel.GetLanguage("bag_qingxuanze");

        // 第一行选项
        mEquip = UnityHelper.Get<UIToggle>(transform, "FirstToggle/Equip");
        UnityHelper.GetLabel(mEquip.transform, "Label").text =
            XmlModel.GetLanguage("bag_equip");

        mSkill = UnityHelper.Get<UIToggle>(transform, "FirstToggle/Skill");
        UnityHelper.GetLabel(mSkill.transform, "Label").text =
            XmlModel.GetLanguage("bag_skill");

        mItem = UnityHelper.Get<UIToggle>(transform, "FirstToggle/Item");
        UnityHelper.GetLabel(mItem.transform, "Label").text =
            XmlModel.GetLanguage("bag_item");

        mYaoJi = UnityHelper.Get<UIToggle>(transform, "FirstToggle/YaoJi");
        UnityHelper.GetLabel(mYaoJi.transform, "Label").text =
            XmlModel.GetLanguage("bag_drug");

        // 第二行选项
        mA = UnityHelper.Get<UIToggle>(transform, "ScondToggle/A");
        mB = UnityHelper.Get<UIToggle>(transform, "ScondToggle/B");
        mC = UnityHelper.Get<UIToggle>(transform, "ScondToggle/C");
        mD = UnityHelper.Get<UIToggle>(transform, "ScondToggle/D");

        // 确定
        mBtConfirm = UnityHelper.GetButton(transform, "btnConfirm");
        EventDelegate.Add(mBtConfirm.onClick, OnConfirm);
        UnityHelper.GetLabel(mBtConfirm.transform, "Label").text =
            XmlModel.GetLanguage("com_confirm");

        // 取消
        mBtCancel = UnityHelper.GetButton(transform, "btnCancel");
        // Cancel closes the popup without calling eventHandler.
        EventDelegate.Add(mBtCancel.onClick, () =>
        {
            PopupManager.RemovePopup(gameObject);
        });
        UnityHelper.GetLabel(mBtCancel.transform, "Label").text =
            XmlModel.GetLanguage("com_cancel");

        mIsInitialize = true;
    }

    private void OnConfirm()
    {
        if (eventHandler != null)
        {
            string types = string.Empty;

            // Category codes run 1 to 4 in toggle order, while color codes run the other way, from
            // A as 4 down to D as 1. With Equip, Item, A and D checked, the string is "1,3|4,1".
            if (mEquip.value)
                types = AddValue(types, 1);
            if (mSkill.value)
                types = AddValue(types, 2);
            if (mItem.value)
                types = AddValue(types, 3);
            if (mYaoJi.value)
                types = AddValue(types, 4);


            string colors = string.Empty;

            if (mA.value)
                colors = AddValue(colors, 4);
            if (mB.value)
                colors = AddValue(colors, 3);
            if (mC.value)
                colors = AddValue(colors, 2);
            if (mD.value)
                colors = AddValue(colors, 1);

            // At least one category and one color are needed. Otherwise an alert is shown and the
            // popup still closes.
            if (types != string.Empty && colors != string.Empty)
            {
                eventHandler(types + "|" + colors);
            }
            else
            {
                LabelAlert.Show(XmlModel.GetLanguage("bag_pleaseselect"));
            }
        }

        // Runs on every path, including when no handler is set.
        PopupManager.RemovePopup(gameObject);
    }

    public int type
    {
        set
        {
            // Zero or a negative value leaves the toggles as they are. A positive value checks
            // only the matching category, and values above 4 clear all four.
            if (value > 0)
            {
                if (!mIsInitialize)
                {
                    Initialize();
                }
                mEquip.value = value == 1;
                mSkill.value = value == 2;
                mItem.value = value == 3;
                mYaoJi.value = value == 4;
            }
        }
    }

    private string AddValue(string oldStr, int type)
    {
        // Joins codes with commas: "" and 1 give "1", then "1" and 3 give "1,3".
        if (oldStr == string.Empty)
        {
            oldStr += type;
        }
        else
        {
            oldStr = oldStr + "," + type;
        }
        return oldStr;
    }


    public static void Show(int type, EventHandler eventHandler, Transform parent = null)
    {
        GameObject tmpObject = AssetManager.LoadAtModule("SellItemPopup", "Bag");
        GameObject tmpObject1 = Instantiate(tmpObject) as GameObject;

        SellItemPopup tmpPopup = tmpObject1.GetComponent<SellItemPopup>();
        // Set before the handler and before AddPopup, so a positive type initializes the toggles
        // at once.
        tmpPopup.type = type;
        tmpPopup.eventHandler = eventHandler;

        PopupManager.AddPopup(tmpObject1, true, false, parent);
    }
}
