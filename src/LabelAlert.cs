/*
 * Shows a short toast label that slides in, stays, then slides up while fading and destroys
 * itself. Show creates it under the given parent or the first UIRoot, sets its depth from a static
 * count of live toasts, sets the text, and starts Open.
 */
using UnityEngine;

public class LabelAlert : DisableBehaviour
{
	public UILabel label;
	public UISprite background;
	/// <summary>
	/// Number of toasts that have run Start and not yet closed. Show reads it for the panel depth,
	/// for example 888 + 2 = 890 with two live.
	/// </summary>
	private static int mCount = 0;
	protected override void Start()
	{
		LabelAlert.mCount++;
		base.Start();
	}
	public void Open()
	{
		// The toast rises from y = -50 to 0 over 0.2 s while fading from 0 to 1.
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.2f, Vector3.zero);
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.from = new Vector3(0f, -50f);
		TweenAlpha.Begin(base.gameObject, 0.2f, 1f).from = 0f;
		EventDelegate.Add(tweenPosition.onFinished, delegate
		{
			// Full alpha is set directly once the entry is done, so the exit fade starts from
			// fully visible.
			base.GetComponent<UIPanel>().alpha = 1f;
			tweenPosition = TweenPosition.Begin(base.gameObject, 0.3f, new Vector3(0f, 100f, 0f));
			tweenPosition.method = UITweener.Method.EaseIn;
			tweenPosition.from = new Vector3(0f, -10f);
			// After a 1.5 s hold, the toast moves from y = -10 to 100 and fades to 0 over 0.3 s.
			// The end of the move calls Close.
			tweenPosition.delay = 1.5f;
			EventDelegate.Add(tweenPosition.onFinished, new EventDelegate.Callback(this.Close), true);
			TweenAlpha.Begin(base.gameObject, 0.3f, 0f).delay = 1.5f;
		}, true);
	}
	public void Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		LabelAlert.mCount--;
	}
	public static void Show(string text, Transform parent = null)
	{
		GameObject prefab = AssetManager.LoadAtCommon("LabelAlert");
		if (prefab == null)
		{
			return;
		}
		// The first UIRoot is used only when one exists. Otherwise parent stays null and the toast
		// is created with no UI parent.
		if (parent == null && UIRoot.list.Count > 0)
		{
			parent = UIRoot.list[0].transform;
		}
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		UIPanel component = go.GetComponent<UIPanel>();
		component.depth = 888 + LabelAlert.mCount;
		LabelAlert labelAlert = go.GetComponent<LabelAlert>();
		labelAlert.label.text = text;
		labelAlert.Open();
	}
}
