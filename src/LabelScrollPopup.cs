/*
 * Shows a titled, scrollable popup that lists lines of text one under another. Show creates it
 * from a prefab, registers it with PopupManager, stores the close handler and calls SetData.
 * SetData creates one label per line under "ScrollView/List" and stacks them downward with
 * padding. OnClose runs the handler and destroys the popup.
 */
using System;
using UnityEngine;

public class LabelScrollPopup : DisableBehaviour
{
	public UILabel Title;
	public float padding = 10f;
	public VoidEventHandler eventHandler;
	private Transform mParent;
	private GameObject mPrefab;
	private float mHeight;
	/// <summary>
	/// Initialize can run from Start or from SetData, whichever comes first, and this flag keeps it
	/// to one run.
	/// </summary>
	private bool mIsInitialize;
	protected override void Start()
	{
		if (!this.mIsInitialize)
		{
			this.Initialize();
		}
	}
	protected void Initialize()
	{
		this.mParent = UnityHelper.GetObject(base.transform, "ScrollView/List").transform;
		this.mPrefab = AssetManager.LoadAtControls("LabelScrollItem");
		this.mIsInitialize = true;
	}
	public void OnClose()
	{
		if (this.eventHandler != null)
		{
			this.eventHandler();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public void SetData(string[] texts, string title)
	{
		if (!this.mIsInitialize)
		{
			// Show calls SetData right after creating the popup, before Start, so the list parent
			// and item prefab are looked up here.
			this.Initialize();
		}
		this.Title.text = title;
		// Offset from the top for the next label. It starts at one padding.
		this.mHeight = 0f + this.padding;
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.mPrefab) as GameObject;
			gameObject.transform.parent = this.mParent;
			gameObject.transform.localScale = Vector3.one;
			// Each label sits at y = -mHeight. With padding 10 and label heights 20 and 30, they
			// go at -10 and -40, and mHeight ends at 80.
			gameObject.transform.localPosition = new Vector3(0f, -this.mHeight);
			UILabel component = gameObject.GetComponent<UILabel>();
			component.text = texts[i];
			// MakePixelPerfect sizes the label to its text, so the height read next matches the
			// text.
			component.MakePixelPerfect();
			this.mHeight += (float)component.height + this.padding;
		}
	}
	public static void Show(string texts, string title = "", VoidEventHandler closeHandler = null, bool isOverlay = true)
	{
		// The single-string form splits on '|', so "a|b" gives two lines.
		LabelScrollPopup.Show(texts.Split(new char[]
		{
			'|'
		}), title, closeHandler, isOverlay);
	}
	public static void Show(string[] texts, string title = "", VoidEventHandler closeHandler = null, bool isOverlay = true)
	{
		GameObject prefab = AssetManager.LoadAtControls("LabelScrollPopup");
		if (prefab == null)
		{
			return;
		}
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		PopupManager.AddPopup(go, true, isOverlay, null);
		LabelScrollPopup component = go.GetComponent<LabelScrollPopup>();
		component.eventHandler = closeHandler;
		component.SetData(texts, title);
	}
}
