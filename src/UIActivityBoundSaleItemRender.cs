/*
 * Renders one bundled-sale entry with three reward slots, an original price struck through by a
 * line sprite, a current price and a buy button. Start looks up the child widgets and wires the
 * events. CommitData fills them from a BundledItemValue, and OnBuy reports that value to the owner
 * as a Select event through eventHandler. Clicking a reward slot opens ItemDescPopup for that
 * reward.
 */
using UnityEngine;

public class UIActivityBoundSaleItemRender : UIItemRenderer
{
    private UIItemItemRenderer[] mItem;

    private UILabel mLblCost;

    private UILabel mLblCost2;

    private UIButton mBtnBuy;
    private UILabel mLblBtn;

    private UISprite mSprLine;

    private BundledItemValue mValue;

    protected override void Start()
    {
        // There are exactly three slots, named ItemItemRender1 to 3, and CommitData reads
        // iteminfo[0] to iteminfo[2] to fill them.
        mItem = new UIItemItemRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            mItem[i] = UnityHelper.Get<UIItemItemRenderer>(transform, "ItemItemRender" + (i + 1));

            mItem[i].eventHandler = ShowItemDesc;
        }
        mLblCost = UnityHelper.GetLabel(transform, "LblCost");

        mLblCost2 = UnityHelper.GetLabel(transform, "LblCost2");

        mBtnBuy = UnityHelper.GetButton(transform, "Button");
        EventDelegate.Add(mBtnBuy.onClick, OnBuy);

        mLblBtn = UnityHelper.GetLabel(mBtnBuy, "Lbl");

        mSprLine = UnityHelper.GetSprite(transform, "SprLine");

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mValue = mData as BundledItemValue;

            // The bare number is written first so the label width read next covers only the price.
            // The line sprite is sized to that width plus 10 before the localized prefix is put in
            // front.
            mLblCost.text = mValue.oldPrice.ToString();

            mSprLine.SetDimensions((int)mLblCost.localSize.x + 10, 10);

            mLblCost.text = XmlModel.GetLanguage("activity_bound_original_cost") + mLblCost.text;
            mLblCost2.text = XmlModel.GetLanguage("activity_bound_present_cost") + mValue.curPrice;

            for (int i = 0; i < 3; i++)
            {
                mItem[i].Data = mValue.iteminfo[i];
            }

            // A buy value of 2 disables the button and shows the already-bought text; any other
            // value shows the buy text and enables it.
            if (2 == mValue.buy)
            {
                mBtnBuy.isEnabled = false;
                mLblBtn.text = XmlModel.GetLanguage("activity_have_to_buy");
            }
            else
            {
                mLblBtn.text = XmlModel.GetLanguage("activity_buy");
                mBtnBuy.isEnabled = true;
            }
            // The line's x is the label's x plus half its current width plus 5, on the label's y,
            // with z set to 1.
            mSprLine.transform.localPosition = new Vector3(mLblCost.transform.localPosition.x + mLblCost.localSize.x / 2.0f + 5.0f, 
                mLblCost.transform.localPosition.y, 1.0f);
        }
    }

    private void OnBuy()
    {
        AudioManager.PlayButtonSound();

        if (eventHandler != null)
        {
            // The owner receives the BundledItemValue set in the last CommitData; before any data
            // arrives, mValue is null.
            eventHandler("Select", mValue);
        }
    }

    private void ShowItemDesc(string type, object data)
    {
        if (data is CommonRewardValue)
        {
            CommonRewardValue item = data as CommonRewardValue;
            ItemDescPopup.Show(item);
        }

    }
}
