/*
 * Shows a confirm dialog built from a common prefab and reports which button closed it. Show
 * creates the dialog, registers it with PopupManager, fills the title and text, shows only the
 * buttons whose bits are set in flags, and adds a screen-sized collider unless NONMODAL is set. A
 * button click calls Close with YES or NO, which runs the handler and then destroys the dialog. A
 * static count of open dialogs raises each new panel's depth above the ones before it.
 */
using System;
using UnityEngine;

public class Alert : DisableBehaviour
{
	public const uint YES = 1u;
	public const uint NO = 2u;
	/// <summary>
	/// Extra flag bit for Show: when it is set, no blocking collider is added.
	/// </summary>
	public const uint NONMODAL = 32768u;
	public CloseEventHandler closeHandler;
	public UIGrid grid;
	public GameObject btnYes;
	public UILabel lbYes;
	public GameObject btnNo;
	public UILabel lbNo;
	public UILabel title;
	public UILabel text;
	public string LabelYes
	{
		set
		{
			// Show sets this label itself, so a caller can only change it on the Alert that Show
			// returns.
			this.lbYes.text = value;
		}
	}
	public string LabelNo
	{
		set
		{
			this.lbNo.text = value;
		}
	}
	/// <summary>
	/// Counts dialogs that have run Start and not yet closed. It is raised in Start, not in Show,
	/// so a dialog created in the same frame as another gets the same depth.
	/// </summary>
	private static int mCount = 0;
	protected override void Start()
	{
		Alert.mCount++;
		base.Start();
	}
	private void Close(uint detail)
	{
		if (this.closeHandler != null)
		{
			this.closeHandler(detail);
		}
		// The handler runs before the object is destroyed, so it can still read the dialog's
		// state.
		UnityEngine.Object.Destroy(base.gameObject);
		Alert.mCount--;
	}
	public void OnClickYes()
	{
		this.Close(Alert.YES);
	}
	public void OnClickNo()
	{
		this.Close(Alert.NO);
	}
	public static Alert Show(string text = "", string title = "", uint flags = Alert.YES, Transform parent = null, CloseEventHandler closeHandler = null)
	{
		GameObject prefab = AssetManager.LoadAtCommon("Alert");
		if (prefab == null)
		{
			return null;
		}
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		PopupManager.AddPopup(go, true, true, parent);
		UIPanel component = go.GetComponent<UIPanel>();
		// With two dialogs already counted, this gives a depth of 890.
		component.depth = 888 + Alert.mCount;
		Alert alert = go.GetComponent<Alert>();
		alert.closeHandler = closeHandler;
		alert.text.text = text;
		alert.title.text = title;
		// The flags are bitwise, so YES|NO (3) shows both buttons. A value of 0 shows none.
		alert.btnYes.SetActive((flags & Alert.YES) != 0u);
		alert.btnNo.SetActive((flags & Alert.NO) != 0u);
		alert.grid.enabled = true;
		// The grid is repositioned after the buttons are switched on or off, so the visible ones
		// are laid out without gaps.
		alert.grid.Reposition();
		alert.lbYes.text = XmlModel.GetLanguage("com_confirm");
		alert.lbNo.text = XmlModel.GetLanguage("com_cancel");
		if ((flags & Alert.NONMODAL) == 0u)
		{
			BoxCollider boxCollider = go.AddComponent<BoxCollider>();
			// The box covers 640×1280 and takes clicks meant for anything below the dialog.
			boxCollider.size = new Vector3(640f, 1280f, 0f);
		}
		return alert;
	}
}
