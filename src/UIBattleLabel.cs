/*
 * Floating battle text that pops in, rises and fades, then destroys itself. A static count of live
 * labels sets each new label's depth.
 */
using UnityEngine;

public class UIBattleLabel : MonoBehaviour {
	public UILabel label;

	private static int count = 0;

	protected virtual void Start () {
		// Each new label gets the number of labels alive as its depth, placing it above those
		// before it.
		label.depth = count;
		count++;
	}

	protected virtual void OnDestroy () {
		count--;
	}

	/// <summary>
	/// Scales from 0 to 1.5 in 0.3 seconds, settles back to 1 in 0.1 seconds, then rises 100 units
	/// over `life`. The fade takes the second half, so with `life` 1 and `timeScale` 1 the label
	/// fades from 0.5 to 1 second and is then destroyed.
	/// </summary>
	public virtual void StartTween (float timeScale = 1, float life = 1) {
		transform.localScale = Vector3.zero;
		TweenScale tween = TweenScale.Begin(gameObject, 0.3f/timeScale, new Vector3(1.5f, 1.5f, 1));
		tween.method = UITweener.Method.EaseOut;
		EventDelegate.Add(tween.onFinished, delegate() {
			TweenScale t2 = TweenScale.Begin(gameObject, 0.1f/timeScale, Vector3.one);
			t2.method = UITweener.Method.EaseIn;
			EventDelegate.Add(t2.onFinished, delegate() {
				Vector3 pos = transform.localPosition + new Vector3(0, 100, 0);
				TweenPosition t = TweenPosition.Begin(gameObject, life/timeScale, pos);
				t.delay = 0.1f /timeScale;
				TweenAlpha t3 = TweenAlpha.Begin(gameObject, life*0.5f/timeScale, 0);
				t3.from = 1;
				t3.delay = life*0.5f/timeScale;
				EventDelegate.Add (t3.onFinished, delegate() {
					Destroy(gameObject);
				}, true);
			}, true);
		}, true);
	}

	/// <summary>
	/// Same rise and fade as the last stage of `StartTween`, without the pop-in scaling.
	/// </summary>
	public void StartTweenNor (float timeScale) {
		Vector3 pos = transform.localPosition + new Vector3(0, 100, 0);
		TweenPosition t = TweenPosition.Begin(gameObject, 1/timeScale, pos);
		t.delay = 0.1f /timeScale;
		TweenAlpha t3 = TweenAlpha.Begin(gameObject, 0.5f/timeScale, 0);
		t3.from = 1;
		t3.delay = 0.5f/timeScale;
		EventDelegate.Add (t3.onFinished, delegate() {
			Destroy(gameObject);
		}, true);
	}

	public static void Show (string text, Color color, Transform parent, Vector3 pos) {
		GameObject prefab = AssetManager.LoadAtModule("BattleLabel", "Battle");
		// A missing prefab makes the call do nothing.
		if (prefab == null) {
			return;
		}
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = pos;

		UIBattleLabel script = go.GetComponent<UIBattleLabel>();
		script.label.color = color;
		script.label.text = text;
		script.StartTween();
	}
}
