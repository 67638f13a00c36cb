/*
 * Runs a single shared two-cloud cover transition. Show creates or reuses the instance and slides
 * the clouds in from the sides. Close has two steps, kept in the static flags isOpened and
 * isClose. Whichever comes second, the end of the open tween or a close request (Hide or isAuto),
 * starts the exit tween. The end of the exit tween runs the stored callback and destroys the
 * instance.
 */
using UnityEngine;

public class CloudAlert : MonoBehaviour
{
	public UILabel label;
	public GameObject leftCloud;
	public GameObject rightCloud;
	private static bool isOpened = false;
	private static bool isClose = false;
	private float mDuration = 0.7f;
	private EventDelegate.Callback onClosed;
	private static CloudAlert mInstance;
	private void Open(EventDelegate.Callback onOpened, bool isAuto, EventDelegate.Callback onClosed, float duration)
	{
		// Both flags are reset, so a reused instance starts a new open and close cycle.
		CloudAlert.isOpened = false;
		CloudAlert.isClose = false;
		this.mDuration = duration;
		this.leftCloud.SetActive(true);
		CloudAlert.SetText(string.Empty);
		// The left cloud moves to x = -640 and the right cloud to x = +640 over the duration. Only
		// the right tween's end is watched, since both have the same length.
		TweenPosition leftTween = TweenPosition.Begin(this.leftCloud, this.mDuration, new Vector3(-640f, 0f));
		leftTween.method = UITweener.Method.EaseOut;
		this.rightCloud.SetActive(true);
		TweenPosition rightTween = TweenPosition.Begin(this.rightCloud, this.mDuration, new Vector3(640f, 0f));
		rightTween.method = UITweener.Method.EaseOut;
		EventDelegate.Add(rightTween.onFinished, delegate
		{
			CloudAlert.isOpened = true;
			if (onOpened != null)
			{
				onOpened();
			}
			// If no close was requested before this point, this call takes the else branch. It
			// marks isClose and stores a null callback, so a later Hide starts the exit and only
			// Hide's callback is used.
			this.Close(null, 0f);
		}, true);
		if (isAuto)
		{
			// With isAuto, the close is recorded right away, while isOpened is still false. The
			// exit then starts as soon as the open tween ends.
			this.Close(onClosed, 0f);
		}
	}
	private void Close(EventDelegate.Callback onClosed = null, float duration = 0f)
	{
		// The exit runs only when the clouds have fully opened and a close has already been
		// recorded. Otherwise this call only records the request.
		if (CloudAlert.isOpened && CloudAlert.isClose)
		{
			if (onClosed != null)
			{
				this.onClosed = onClosed;
			}
			// Zero or a negative value keeps the earlier duration. Hide passes 0.7 by default, so
			// it does replace it.
			if (duration > 0f)
			{
				this.mDuration = duration;
			}
			CloudAlert.SetText(string.Empty);
			// The clouds leave toward x = ±2000 with ease-in, the reverse of the ease-out entry.
			TweenPosition leftTween = TweenPosition.Begin(this.leftCloud, this.mDuration, new Vector3(-2000f, 0f));
			leftTween.method = UITweener.Method.EaseIn;
			TweenPosition rightTween = TweenPosition.Begin(this.rightCloud, this.mDuration, new Vector3(2000f, 0f));
			rightTween.method = UITweener.Method.EaseIn;
			EventDelegate.Add(rightTween.onFinished, delegate
			{
				if (this.onClosed != null)
				{
					this.onClosed();
				}
				// This destroys through the static reference and clears it, so the next Show
				// builds a new instance.
				UnityEngine.Object.Destroy(CloudAlert.mInstance.gameObject);
				CloudAlert.mInstance = null;
			}, true);
		}
		else
		{
			CloudAlert.isClose = true;
			this.onClosed = onClosed;
			if (duration > 0f)
			{
				this.mDuration = duration;
			}
		}
	}
	public static void SetText(string text)
	{
		if (CloudAlert.mInstance != null)
		{
			CloudAlert.mInstance.label.text = text;
		}
	}
	public static void Show(EventDelegate.Callback onOpened = null, bool isAuto = false, EventDelegate.Callback onClosed = null, float duration = 0.7f)
	{
		if (CloudAlert.mInstance == null)
		{
			GameObject original = AssetManager.LoadAtCommon("CloudAlert");
			GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
			PopupManager.AddPopup(gameObject, true, false, null);
			CloudAlert.mInstance = gameObject.GetComponent<CloudAlert>();
		}
		// Calling Show on a live instance runs Open again and resets its flags midway.
		CloudAlert.mInstance.Open(onOpened, isAuto, onClosed, duration);
	}
	public static void Hide(EventDelegate.Callback onClosed = null, float duration = 0.7f)
	{
		if (CloudAlert.mInstance != null)
		{
			CloudAlert.mInstance.Close(onClosed, duration);
		}
	}
}
