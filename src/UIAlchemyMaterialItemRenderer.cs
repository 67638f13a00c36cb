/*
 * Renders one XmlAlchemySeed row: icon, name, price, quantity range and make time. The price
 * string is split on '_': field 0 picks the currency and field 2 is the amount. A click checks
 * that amount against the user's balance. It then either emits "makeMaterial" to the list's
 * eventHandler or first shows a confirm Alert, whose answer comes back through MakeMaterial.
 */
using UnityEngine;

public class UIAlchemyMaterialItemRenderer : UIItemRenderer
{
    private UISprite mSprBack;
    private UISprite mSprIcon;
    private UISprite mSprGold;
    private UILabel mLblName;
    private UILabel mLblCostTitle;
    private UILabel mLblCost;
    private UILabel mLblNumTitle;
    private UILabel mLblNum;
    private UILabel mLblTimeTitle;
    private UILabel mLblTime;

    protected override void Start()
    {
        mSprBack = UnityHelper.GetSprite(transform, "BackGround");
        mSprIcon = UnityHelper.GetSprite(transform, "icon");
        mSprGold = UnityHelper.GetSprite(transform, "gold");
        mLblName = UnityHelper.GetLabel(transform, "Name");
        mLblCostTitle = UnityHelper.GetLabel(transform, "CostTitle");
        mLblCost = UnityHelper.GetLabel(transform, "Cost");
        mLblNumTitle = UnityHelper.GetLabel(transform, "NumTitle");
        mLblNum = UnityHelper.GetLabel(transform, "Num");
        mLblTimeTitle = UnityHelper.GetLabel(transform, "TimeTitle");
        mLblTime = UnityHelper.GetLabel(transform, "Time");

        mLblCostTitle.text = XmlModel.GetLanguage("alchemy_alchemyPopCost");
        mLblNumTitle.text = XmlModel.GetLanguage("alchemy_alchemyPopNum");
        mLblTimeTitle.text = XmlModel.GetLanguage("alchemy_alchemyPopTime");
        UIEventListener.Get(gameObject).onClick = OnClickItem;
        base.Start();
    }

    /// <summary>
    /// Currency "1" is checked against user gold; any other currency is checked against silver. For
    /// example, with price "1_0_50" and 40 gold, the "less diamond" alert appears instead.
    /// </summary>
    private void OnClickItem(GameObject go)
    {
        XmlAlchemySeed xml = mData as XmlAlchemySeed;
        string[] arr = xml.price.Split('_');
        if (arr[0] == "1")
        {
            if (GlobalModel.GetUser().gold >= int.Parse(arr[2]))
            {
                // With the setting on, spending asks for confirmation first; with it off, the row
                // emits right away.
                if (SettingConfig.isGoldGetMaterial)
                {
                    Alert.Show(string.Format(XmlModel.GetLanguage("alchemy_alchemyPopAlertAcessDiamond"), arr[2]),
                        XmlModel.GetLanguage("family_hint"), 3, null, MakeMaterial);
                }
                else
                {
                    eventHandler("makeMaterial", mData);
                }
            }
            else
            {
                Alert.Show(XmlModel.GetLanguage("alchemy_alchemyPopAlertLessDiamond"),
                    XmlModel.GetLanguage("family_hint"), 3, null, null);
            }
        }
        else
        {
            // The silver path always asks for confirmation when the balance suffices, and only
            // shows a LabelAlert when it does not.
            if (GlobalModel.GetUser().silver >= int.Parse(arr[2]))
            {
                Alert.Show(string.Format(XmlModel.GetLanguage("alchemy_alchemyPopAlertAcessGold"), arr[2]),
                    XmlModel.GetLanguage("family_hint"), 3, null, MakeMaterial);
            }
            else
            {
                LabelAlert.Show(XmlModel.GetLanguage("alchemy_alchemyPopAlertLessGold"), null);
            }
        }
    }

    /// <summary>
    /// Callback for the confirm Alert. Only a result of 1 emits the make event; any other value
    /// does nothing.
    /// </summary>
    private void MakeMaterial(uint args)
    {
        if (args == 1)
        {
            eventHandler("makeMaterial", mData);
        }
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            XmlAlchemySeed xml = mData as XmlAlchemySeed;
            mSprIcon.spriteName = xml.icon.ToString();
            mLblName.text = xml.name;
            // Uses the same currency rule as OnClickItem, so the icon matches the balance that
            // will be checked.
            if (xml.price.Split('_')[0] == "1")
            {
                mSprGold.spriteName = "diamond";
            }
            else
            {
                mSprGold.spriteName = "gold";
            }
            // Resizes the sprite to the native size of the newly chosen image.
            mSprGold.MakePixelPerfect();
            mLblCost.text = xml.price.Split('_')[2];
            string[] arr = xml.num.Split('_');
            // The quantity field "min_max" is shown as a range. For example, "3_5" becomes "3~5".
            mLblNum.text = arr[0] + "~" + arr[1];
            mLblTime.text = TimeHelper.GetString(xml.make_time);

            // Alternates the background by id parity. For example, id 4 shows it and id 7 hides
            // it.
            if (xml.id % 2 == 0)
            {
                mSprBack.gameObject.SetActive(true);
            }
            else
            {
                mSprBack.gameObject.SetActive(false);
            }

        }
    }
}
