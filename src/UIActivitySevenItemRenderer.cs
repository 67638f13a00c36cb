/*
 * Draws one day tile of a day list and reports clicks on its background as "clickItem" with the
 * tile's data.
 */
using UnityEngine;
public class UIActivitySevenItemRenderer : UIItemRenderer
{
	private UISprite mSprBack;
	private UISprite mSprFlag;
	private UILabel  mLblDay;
	
	protected override void Start ()
	{
		mSprBack = UnityHelper.GetSprite (transform, "BackGround");
		mSprFlag = UnityHelper.GetSprite (transform, "Flag");
		mLblDay = UnityHelper.GetLabel (transform, "Label");
		UIEventListener.Get (mSprBack.gameObject).onClick = OnClickItem;
		base.Start ();
	}

	void OnClickItem(GameObject go){
		eventHandler ("clickItem", mData);
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
			DaySevenListData tabData = mData as DaySevenListData;
			// Flag 0 uses Seven_btn3 with no marker. Any other flag uses Seven_btn1 and shows the
			// marker only for 2. Selection then overrides the background with Seven_btn2.
			if( tabData.value.flag == 0){
				mSprBack.spriteName = "Seven_btn3";
				mSprFlag.gameObject.SetActive(false);
			}else{
				mSprBack.spriteName = "Seven_btn1";
				if( tabData.value.flag == 2){
					mSprFlag.gameObject.SetActive(true);
				}else{
					mSprFlag.gameObject.SetActive(false);
				}
			}
			if (tabData.isSelected) {
				mSprBack.spriteName = "Seven_btn2";
			}
			// Day 3 reads the language key sevenday_day3.
			mLblDay.text = XmlModel.GetLanguage ("sevenday_day" + tabData.value.day);
        }
    }
}
