/*
 * Runs a callback once after a delay measured in scaled frame time. Begin attaches and arms the
 * component, and Update counts down. The component disables itself before calling back, so the
 * callback can call Begin again to re-arm it.
 */
using UnityEngine;

public class UIDelayCall : MonoBehaviour
{
	public float delayTime;
	public EventDelegate.Callback onFinished;
	private float currentTime;

	void Start ()
	{
		currentTime = 0;
	}

	void Update ()
	{
		// A zero delay fires on the first Update after the component is enabled.
		if (delayTime == 0) {
			this.enabled = false;
			if (onFinished != null)
				onFinished ();
			return;
		}
		currentTime += Time.deltaTime;
		if (currentTime >= delayTime) {
			this.enabled = false;
			currentTime = 0;
			if (onFinished != null)
				onFinished ();
			return;
		}
	}

	void OnDestroy ()
	{
		this.delayTime = 0;
		this.enabled = false;
		this.onFinished = null;
	}

	public static UIDelayCall Begin (GameObject go, float time, EventDelegate.Callback onFinish)
	{
		// An existing component is reused, so a second Begin on the same object replaces the
		// pending delay and callback.
		UIDelayCall comp = go.GetComponent<UIDelayCall> ();
		if (comp == null)
			comp = go.AddComponent<UIDelayCall> ();
		comp.delayTime = time;
		comp.currentTime = 0;
		comp.enabled = true;
		comp.onFinished = onFinish;
		return comp;
	}
}
