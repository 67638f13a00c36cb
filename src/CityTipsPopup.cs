/*
 * Shows one city tip popup at a time. Show creates it from a prefab on first use, registers it
 * with PopupManager, then stores the text, config row and anchor and calls InvalidNow. CommitData
 * places the view at the anchor plus the row's offsets and fills in the labels. Confirm acts on
 * the row's key, and closing clears the shared instance.
 */
using UnityEngine;

public class CityTipsPopup : UIAutoCommitBehaviour 
{
	protected Transform mView;
	protected UILabel mLbTitle;
	protected UILabel mLbTips;
	protected UIButton mBtnConfirm;
	
	protected XmlCityTips mXml = null;
	protected Vector3 mPos;
	protected string mDesc;
	
	/// <summary>
	/// Holds the popup that is open. OnClose clears it, so the next Show builds a new one.
	/// </summary>
	private static CityTipsPopup mInstance = null;
	
	protected override void Start () 
	{
		mView = UnityHelper.GetObject(transform, "View").transform;

		mLbTitle = UnityHelper.GetLabel(mView, "lbTitle");
		mLbTips = UnityHelper.GetLabel(mView, "Label");

		mBtnConfirm = UnityHelper.GetButton(mView, "btnConfirm");
		UnityHelper.GetLabel( mBtnConfirm.transform  , "Label").text = XmlModel.GetLanguage("city_kuaisu");

		EventDelegate.Add(mBtnConfirm.onClick, OnConfirm);
		UIEventListener.Get(gameObject).onClick = OnClose;
		base.Start ();
	}
	
	void OnConfirm()
	{
		// mXml must have been set through SetData before the button can be used.
		switch (mXml.key)
		{
		case "Orders":
			// The next order number is orderCount + 1, so a count of 4 looks up order 5. When
			// there is no such row, "city_orderover" is shown instead.
			int orderId = ModelManager.GetModel<GlobalModel>().orderCount + 1;
			XmlOrder order = XmlModel.Get<XmlOrder>(orderId);
			if (order != null)
			{
				// With isGoldOrder set, the purchase first asks for confirmation showing
				// order.cost. Only a detail of 1 sends it.
				if( SettingConfig.isGoldOrder)
				{
					Alert.Show( string.Format( XmlModel.GetLanguage("city_buyorder"),order.cost ), XmlModel.GetLanguage("com_tips") , 3, null, delegate(uint detail) {
						if (detail == 1)
						{
							ModelManager.GetModel<GlobalModel>().RequestBuyOrder();
						}
					});
				}
				else
				{
					ModelManager.GetModel<GlobalModel>().RequestBuyOrder();
				}
			}
			else 
			{
				LabelAlert.Show( XmlModel.GetLanguage("city_orderover" ) );
			}
			break;
		case "Gold":
		case "Forage":
			Window.Show("Shop", 3);
			break;
		case "Army":
			Window.Show("Training", 1);
			break;
		default:
			break;
		}
		// Every branch, including default, closes the popup right away, even before an Alert
		// confirmation is answered.
		OnClose();
	}
	
	void OnClose(GameObject go = null)
	{
		mInstance = null;
		PopupManager.RemovePopup(gameObject);
	}
	
	protected override void CommitData ()
	{
		if (mXml != null)
		{
			mView.localPosition = new Vector3(mPos.x + mXml.offsetX, mPos.y + mXml.offsetY);
			mLbTitle.text = mXml.resource;
			mLbTips.text = mDesc;
			// The confirm button is shown only when the row's button value is 1.
			mBtnConfirm.gameObject.SetActive(mXml.button == 1);
		}
	}
	
	public void SetData(string desc, XmlCityTips xml, Transform parent)
	{
		// The parent's world position is stored in the UIPanel's local space, so CommitData can
		// add the row's offsets directly.
		mPos = ModuleManager.UIPanel.transform.InverseTransformPoint(parent.position);
		mXml = xml;
		mDesc = desc;
	}
	
	public static void Show(string desc, XmlCityTips xml, Transform parent)
	{
		if (mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtModule("CityTipsPopup", "City");
			GameObject go = GameObject.Instantiate(prefab) as GameObject;
			
			PopupManager.AddPopup(go);
			mInstance = go.GetComponent<CityTipsPopup>();
		}
		
		// When the popup is already open, the new data replaces the old and it is redrawn in
		// place.
		mInstance.SetData(desc, xml, parent);
		mInstance.InvalidNow();
	}
}
