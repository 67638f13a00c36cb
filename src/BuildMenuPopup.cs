/*
 * Shows a circular action menu attached to a tapped building, with an info panel whose text
 * depends on the building's data type. Show closes any open menu, and stops there if the same
 * building was tapped again. Otherwise it builds the popup under the building and calls SetData to
 * parse the menu entries before forcing a commit. CommitData fills the list and labels, and for
 * farmland with time left it starts a per-tick countdown that OnDestroy unregisters. Only one menu
 * exists at a time, through the static instance.
 */
using System;
using UnityEngine;

public class BuildMenuPopup : UIAutoCommitBehaviour
{
	private UICircleContent mList;
	private UILabel mLbTop;
	private UILabel mLbCenter;
	private UILabel mLbBottom;

	private GameObject mInfo;


	private UIBuild mLastBuild;
	public XmlBuild mXml;
	public object mData;
	/// <summary>
	/// Items built by SetData and handed to the circle list on commit.
	/// </summary>
	private ListCollection mListCollection;

	private static BuildMenuPopup mInstance = null;

	protected override void Start()
	{
		mInfo = UnityHelper.GetObject(transform, "Info");
		mLbTop = UnityHelper.GetLabel(mInfo, "lbTop");
		mLbCenter = UnityHelper.GetLabel(mInfo, "lbCenter");
		mLbBottom = UnityHelper.GetLabel(mInfo, "lbBottom");

		mList = UnityHelper.Get<UICircleContent>(transform, "CircleList");
		mList.ItemRenderer = AssetManager.LoadAtModule("BuildMenuItemRenderer", "City");
		mList.eventHandler = OnClickItem;
		UIEventListener.Get(gameObject).onClick =  OnClose;
		base.Start();
	}

	protected void OnDestroy()
	{
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateFarmTime);
	}

	protected override void CommitData()
	{
		mList.DataProvider = mListCollection;
		if (mInfo.activeSelf)
		{
			if (mData is BuildingValue)
			{
				BuildingValue bv = mData as BuildingValue;
				mLbTop.text = mXml.name;
				mLbCenter.text = bv.clv + XmlModel.GetLanguage("com_ji");
				// ptime is turned into a DateTime and shown as two-digit hour, minute and second.
				DateTime dt = TimeHelper.GetTime(bv.ptime);
				mLbBottom.text = string.Format("{0:00}:{1:00}:{2:00}", dt.Hour, dt.Minute, dt.Second);
			}
			else if (mData is WorldCityValue)
			{
				mLbTop.text = mXml.name;
				// Shows the level range from open_point to 20 above it; for example, open_point 40
				// gives "40-60" between the two language strings.
				mLbCenter.text = XmlModel.GetLanguage("city_xianzhi") + mXml.open_point + "-" + (mXml.open_point + 20) + XmlModel.GetLanguage("com_ji");
				mLbBottom.text = mXml.desc;
			}
			else if( mData is PlaceValue )
			{
				PlaceValue pv = mData as PlaceValue;
				mLbTop.text = pv.nickname;
				mLbCenter.text = pv.level + XmlModel.GetLanguage("com_ji");
			}
			else if (mData is FarmlandValue)
			{
				FarmlandValue fv = mData as FarmlandValue;
				XmlPlaceOutput output = XmlModel.Get<XmlPlaceOutput>(fv.type);
				if( fv.level > 0 )
				{
					mLbTop.text = fv.nickname + "[ffff00] Lv." + fv.level + "[-]";
				}
				mLbCenter.text = "[ffff00]" + output.output_quantity + "[-]";

				// A positive end_time is the number of seconds left and starts the countdown;
				// otherwise the fixed seize_time is shown.
				if (fv.end_time > 0)
				{
					mHoldTime = fv.end_time;
					StartUpdateFarmTime();
				}
				else
				{
					mLbBottom.text = "[00ff00]" + TimeHelper.GetString(output.seize_time) + "[-]";
				}
			}
		}
	}

	private int mHoldTime;
	private void StartUpdateFarmTime()
	{
		// Shows the current value at once, then registers the tick handler; removing it first
		// keeps the handler from being registered twice when CommitData runs again.
		UpdateFarmTime();
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateFarmTime);
		UpdateManager.GetInstance().AddTimerHandler(UpdateFarmTime, 1, -1);
	}

	private void UpdateFarmTime()
	{
		// Each call shows the value and then decrements it. With end_time 3, the immediate call
		// and the next two ticks show 3, 2 and 1, and the following tick clears the label and
		// unregisters.
		if (mHoldTime <= 0)
		{
			mLbBottom.text = string.Empty;
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateFarmTime);
			return;
		}
		mLbBottom.text = "[00ff00]" + TimeHelper.GetString(mHoldTime) + "[-]";
		mHoldTime--;
	}

	private void OnClose(GameObject go = null)
	{
		// The shared instance is cleared at once, so a Show during the close animation creates a
		// new menu. The popup is removed and the building's highlight turned off only when the
		// animation ends.
		mInstance = null;
		mList.PlayCloseAnim(delegate {
			PopupManager.RemovePopup(gameObject, true);
			mLastBuild.SetTweenColor(false);
		});
	}

	private void OnClickItem(string type, object data)
	{
		// Every click is forwarded through CallMethod; only items of type "1" leave the menu open.
		CallMethod("OnClickItem", type, data);
		if (type != "1")
		{
			OnClose(null);
		}
	}

	#region  公共方法

	public void SetData(UIBuild build)
	{
		mLastBuild = build;
		mData = build.data;
		mXml = build.xml;
		mListCollection = new ListCollection();
		
		// 构建菜单数据
		string[] menus = mXml.menu.Split('#')[build.xml.index].Split(',');
		for (int i = 0; i < menus.Length; i++)
		{
			string[] parts = menus[i].Split('|');
			BuildMenuData data = new BuildMenuData();
			data.id = parts[0];
			data.name = parts[1];
			data.data = mData;
			mListCollection.Add(data);
		}
	}

	public static void Show(UIBuild build, float offsetX = 0, float offsetY = 100, bool isOverly = false)
	{
		if (mInstance != null)
		{
			// Tapping the same building again just closes its menu, so Show acts as a toggle.
			if (mInstance.mLastBuild != null && mInstance.mLastBuild.xml.id == build.xml.id)
			{
				mInstance.OnClose();
				return;
			}
			mInstance.OnClose();
		}

		Vector3 pos = new Vector3(offsetX, offsetY);
		// 显示到建筑
		GameObject prefab = AssetManager.LoadAtModule("BuildMenuPopup", "City");
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		go.transform.parent = build.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = pos;

		mInstance = go.GetComponent<BuildMenuPopup>();
		mInstance.SetData(build);
		mInstance.InvalidNow();
		build.SetTweenColor(true);
		if (isOverly)
		{
			// The overlay collider covers the whole screen, so taps outside the menu reach OnClose
			// through the root click listener. Its center subtracts the popup, building and
			// building-parent offsets to bring it back to the grandparent origin.
			BoxCollider bc = mInstance.gameObject.AddComponent<BoxCollider>();
			bc.size = new Vector3(Config.RealWidth, Config.RealHeight, 0);
			bc.center = -build.transform.parent.localPosition - build.transform.localPosition - pos;
		}
	}

	public static void Close()
	{
		if (mInstance != null)
		{
			mInstance.OnClose();
		}
	}

	#endregion
}
