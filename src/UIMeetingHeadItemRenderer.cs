/*
 * Renders one head icon in a list for business, military or form data. The icon sprite is named
 * after the item's id, and a selection sprite follows isSelect. A click forwards
 * "ClickMettingHead" with the current data to the list's event handler.
 */
using UnityEngine;

public class UIMeetingHeadItemRenderer : UIItemRenderer {
    
    private UISprite mSpIcon;
    private UISprite mSpSelect;
    
    protected override void Start()
    {
        mSpIcon = UnityHelper.GetSprite(transform, "icon");
        mSpSelect = UnityHelper.GetSprite(transform, "selete");

        UIEventListener.Get(gameObject).onClick = OnClickHead;

        base.Start();
    }

    private void OnClickHead(GameObject go)
    {
        // Clicks do nothing until an owner sets eventHandler.
        if (eventHandler != null)
        {
            eventHandler("ClickMettingHead", mData);
        }
    }


    protected override void CommitData()
    {
        // Null data, or data of any other type, leaves both sprites as they were.
        if (mData != null)
        {
            if (mData is BusinessViewData)
            {
                BusinessViewData busData = mData as BusinessViewData;
                // For example, business_id 3 selects the sprite named "3"; the other two branches
                // do the same with tech_id and form_id.
                mSpIcon.spriteName = busData.busValue.business_id.ToString();
                if (busData.isSelect)
                {
                    mSpSelect.gameObject.SetActive(true);
                }
                else
                {
                    mSpSelect.gameObject.SetActive(false);
                }
            }
            else if (mData is MilitaryViewData)
            {
                MilitaryViewData militaryData = mData as MilitaryViewData;
                mSpIcon.spriteName = militaryData.militaryValue.tech_id.ToString();
                if (militaryData.isSelect)
                {
                    mSpSelect.gameObject.SetActive(true);
                }
                else
                {
                    mSpSelect.gameObject.SetActive(false);
                }
            }
            else if (mData is FormData)
            {
                FormData formData = mData as FormData;
                mSpIcon.spriteName = formData.formValue.form_id.ToString();
                if (formData.isSelect)
                {
                    mSpSelect.gameObject.SetActive(true);
                }
                else
                {
                    mSpSelect.gameObject.SetActive(false);
                }
            }
        }
    }
}
