/*
 * Shows a sprite number that drifts up 100 units, fades and destroys itself. Panel depth is 210
 * plus the number of live instances.
 */
using UnityEngine;

public class UIBattleNumber : MonoBehaviour {
	public UIPanel panel;
	public NumberSprite numberSprite;
	private static int count = 0;
	
	protected void Start () {
		panel.depth = 210 + count;
		count++;
	}
	
	protected void OnDestroy () {
		count--;
	}
	
	public void SetNumber (string value, string prefix) {
		numberSprite.prefix = prefix;
		numberSprite.Number = value;
	}
	
	public void StartTween (float timeScale) {
		Vector3 pos = transform.localPosition + new Vector3(0, 100, 0);
		TweenPosition t = TweenPosition.Begin(gameObject, 1, pos);
		t.delay = 0.1f /timeScale;
		TweenAlpha t3 = TweenAlpha.Begin(gameObject, 0.5f/timeScale, 0);
		t3.delay = 0.5f/timeScale;
		EventDelegate.Add (t3.onFinished, delegate() {
			Destroy(gameObject);
		}, true);
	}
}
