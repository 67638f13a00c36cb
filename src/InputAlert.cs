/*
 * Shows a text-entry popup with confirm and cancel buttons. Show creates it from a common prefab,
 * registers it with PopupManager, stores the callback, and sets the title, placeholder, character
 * limit and localized button labels. Confirm passes a non-empty input to the callback. Every
 * confirm or cancel then destroys the popup.
 */
using System;
using UnityEngine;

public class InputAlert : MonoBehaviour
{
	public UILabel Title;
	public UIInput Input;
	public UIButton Confirm;
	public UIButton Cancel;
	public UILabel ConfirmLabel;
	public UILabel CancelLabel;
	/// <summary>
	/// Called with the entered string on a confirm with non-empty input. When it is null, confirm
	/// only closes the popup.
	/// </summary>
	private EventHandler mEventHandler;
	public EventHandler EventHandler
	{
		set
		{
			this.mEventHandler = value;
		}
	}
	public void SetData(string title, string defaultText, int count)
	{
		this.Title.text = title;
		this.ConfirmLabel.text = XmlModel.GetLanguage("com_confirm");
		this.CancelLabel.text = XmlModel.GetLanguage("com_cancel");
		this.Input.defaultText = defaultText;
		// Sets the input's maximum length. Show passes 0 unless a count is given.
		this.Input.characterLimit = count;
	}
	public void OnConfirm()
	{
		if (this.mEventHandler != null)
		{
			// Empty input shows a LabelAlert prompt instead of calling the handler. The popup
			// still closes in the next step.
			if (this.Input.value == string.Empty)
			{
				LabelAlert.Show(XmlModel.GetLanguage("com_qingshuru"), null);
			}
			else
			{
				this.mEventHandler(this.Input.value);
			}
		}
		// Runs on every path, so the popup closes whether the input was accepted, empty, or had no
		// handler.
		this.OnCancel();
	}
	public void OnCancel()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public static void Show(string title = "", string defaultText = "", EventHandler eventHandler = null, int count = 0, Transform parent = null)
	{
		GameObject prefab = AssetManager.LoadAtCommon("InputAlert");
		if (prefab == null)
		{
			return;
		}
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		PopupManager.AddPopup(go, true, false, parent);
		InputAlert component = go.GetComponent<InputAlert>();
		component.EventHandler = eventHandler;
		component.SetData(title, defaultText, count);
	}
}
