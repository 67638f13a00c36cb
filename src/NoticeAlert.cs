/*
 * Shows a scrolling message banner that plays queued messages one after another. Show creates one
 * shared instance if needed and queues the message. Push starts playback only when nothing is
 * scrolling. Each finished scroll calls NextMsg, and when the queue is empty the banner is
 * destroyed and the shared reference cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeAlert : MonoBehaviour
{
	public UILabel label;
	/// <summary>
	/// Set while a message is scrolling and cleared in Close, so Push knows whether it must start
	/// playback.
	/// </summary>
	private TweenPosition tween;
	private static NoticeAlert mInstance = null;
	private Queue<string> mMsg = new Queue<string>();
	private void Push(string msg)
	{
		this.mMsg.Enqueue(msg);
		if (this.tween == null)
		{
			this.NextMsg();
		}
	}
	private void NextMsg()
	{
		if (this.mMsg.Count > 0)
		{
			// Each message starts at x = 250 and ends at -(width + 250), so it crosses the whole
			// strip.
			this.label.transform.localPosition = new Vector3(250f, 0f);
			this.label.text = this.mMsg.Dequeue();
			// Speed is 40 units per second, so a label 400 wide scrolls for 10 s and ends at x =
			// -650.
			float duration = (float)this.label.width / 40f;
			this.tween = TweenPosition.Begin(this.label.gameObject, duration, new Vector3((float)(-(float)this.label.width - 250), 0f));
			EventDelegate.Add(this.tween.onFinished, new EventDelegate.Callback(this.NextMsg));
		}
		else
		{
			// When the queue is empty, the banner is removed. A later Show builds a new one.
			this.Close();
		}
	}
	private void Close()
	{
		if (NoticeAlert.mInstance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			NoticeAlert.mInstance = null;
			this.tween = null;
		}
	}
	public static void Show(string msg)
	{
		if (NoticeAlert.mInstance == null)
		{
			GameObject original = AssetManager.LoadAtCommon("NoticeAlert");
			GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
			// Passes false, false to PopupManager, unlike the modal popups in this code.
			PopupManager.AddPopup(gameObject, false, false, null);
			NoticeAlert.mInstance = gameObject.GetComponent<NoticeAlert>();
		}
		NoticeAlert.mInstance.Push(msg);
	}
}
