/*
 * Shows a detail popup for one item. Show creates it, registers it with PopupManager, sets data
 * and type, stores the handler and calls InvalidNow. CommitData hands the stored data to the item
 * renderer found in Start, and any click on the popup's root object removes it through
 * PopupManager.
 */
using System;
using UnityEngine;

public class ItemDescPopup : ItemDescView
{
	protected UIItemItemRenderer mItem;
	protected override void Start()
	{
		this.mItem = UnityHelper.Get<UIItemItemRenderer>(base.transform, "ItemItemRender");
		// The click listener sits on the root object, so a click on the popup closes it.
		UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClose);
		base.Start();
	}
	protected override void CommitData()
	{
		base.CommitData();
		this.mItem.Data = this.mData;
	}
	private void OnClose(GameObject go)
	{
		PopupManager.RemovePopup(base.gameObject, true);
	}
	public static void Show(object data, TypeEventHandler eventHandler = null, int type = 1)
	{
		GameObject prefab = AssetManager.LoadAtControls("ItemDescPopup");
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		PopupManager.AddPopup(go, true, true, null);
		ItemDescPopup component = go.GetComponent<ItemDescPopup>();
		component.SetData(data, type);
		component.eventHandler = eventHandler;
		component.InvalidNow();
	}
}
