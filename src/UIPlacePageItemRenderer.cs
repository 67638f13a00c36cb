/*
 * Renders one page row for PlacePagePopup's list: the XmlBuild name of cityId, the page number and
 * a localized region suffix. When isSelected is set, the background and both side markers are
 * shown together. Otherwise all three are hidden. A click raises "onChangeMap" with the row's own
 * data through eventHandler.
 */
using UnityEngine;

public class UIPlacePageItemRenderer : UIItemRenderer
{
	private UILabel mLblName;
	private GameObject back;
	private GameObject left;
	private GameObject right;
	
	protected override void Start ()
	{
		mLblName = UnityHelper.GetLabel(transform, "Label");
		back = UnityHelper.GetObject(transform, "BackGround");
		left = UnityHelper.GetObject(transform, "Left");
		right = UnityHelper.GetObject(transform, "Right");
		
		UIEventListener.Get(gameObject).onClick = OnClickChangeMap;
		
		base.Start();
	}
	
	protected override void CommitData()
	{
		if (mData != null) {
			PlacePageData data = mData as PlacePageData;
			XmlBuild xmlBuild = XmlModel.Get<XmlBuild>(data.cityId);
			mLblName.text = xmlBuild.name + "    " + data.page.ToString() + XmlModel.GetLanguage("place_qu");
			if (data.isSelected) {
				back.SetActive(true);
				left.SetActive(true);
				right.SetActive(true);
			} else {
				back.SetActive(false);
				left.SetActive(false);
				right.SetActive(false);
			}
		}
	}
	
	private void OnClickChangeMap(GameObject go)
	{
		eventHandler("onChangeMap", mData);
	}
}
