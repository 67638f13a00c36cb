/*
 * Shows a delayed "connecting" overlay that can end a stalled socket request. Show creates or
 * reuses one shared instance and calls Open, which activates it and waits `time` seconds before
 * the alert graphic appears. If check is set, a second timer of Config.Timeout seconds then
 * starts, and when it fires the socket is stopped. Hide deactivates the overlay and cancels
 * whichever timer is running.
 */
using UnityEngine;

public class ConnectAlert : MonoBehaviour
{
	public GameObject alert;
	private static ConnectAlert mInstance = null;
	/// <summary>
	/// Holds the timer that runs now, first the show delay and then the timeout. Close cancels only
	/// this one.
	/// </summary>
	private UIDelayCall mDelay;
	private bool mCheck = true;
	private void Open(bool check, float time)
	{
		this.mCheck = check;
		base.gameObject.SetActive(true);
		// The graphic is kept hidden until the delay ends, so short requests that Hide within
		// `time` seconds show nothing.
		this.mDelay = UIDelayCall.Begin(base.gameObject, time, new EventDelegate.Callback(this.DelayShow));
	}
	private void DelayShow()
	{
		if (this.mCheck)
		{
			this.mDelay = UIDelayCall.Begin(base.gameObject, Config.Timeout, new EventDelegate.Callback(this.Timeout));
		}
		this.alert.SetActive(true);
	}
	private void Timeout()
	{
		Logger.Log("request timeout...");
		// This timer is never restarted here, so one timeout stops the socket once per Open.
		SocketManager.GetInstance().Stop(true);
	}
	private void Close()
	{
		base.gameObject.SetActive(false);
		this.alert.SetActive(false);
		// Disabling the timer and clearing its callback stops the pending DelayShow or Timeout
		// from firing after Hide.
		this.mDelay.enabled = false;
		this.mDelay.onFinished = null;
	}
	public static void Show(bool check = true, float time = 1f)
	{
		if (ConnectAlert.mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtCommon("ConnectAlert");
			GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
			PopupManager.AddPopup(go, true, false, null);
			ConnectAlert.mInstance = go.GetComponent<ConnectAlert>();
		}
		ConnectAlert.mInstance.Open(check, time);
	}
	public static void Hide()
	{
		if (ConnectAlert.mInstance != null)
		{
			ConnectAlert.mInstance.Close();
		}
	}
}
