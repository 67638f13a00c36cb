/*
 * Animates a UIProgressBar from its current value to a target over delayTime seconds, and can run
 * through extra full cycles first. Begin sets up and enables the component, and Update advances
 * the value each frame. At the end the bar is set exactly to the target and onFinished runs.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIProgressBar))]
public class UITweenBar : MonoBehaviour
{
	public float delayTime = 1f;
	public EventDelegate.Callback onFinished;
	[Range(0,1)]
	public float from;
	[Range(0,1)]
	public float to;
	[Range(0,10)]
	public int count;
	[HideInInspector]
	public UIProgressBar bar;
	private float currentTime;
	private float currentValue;
	private float deltaValue;

	public void SetEnable ()
	{
		currentValue = from;
		// count adds whole laps: going from 0.3 to 0.5 with count 2 gives a total change of 2.2,
		// so the bar fills and wraps twice before stopping at 0.5.
		deltaValue = to - from + count;
	}

	void Start ()
	{
		SetEnable ();
	}

	void Update ()
	{
		if (bar == null)
			return;
		if (delayTime == 0) {
			this.enabled = false;
			bar.value = to;
			if (onFinished != null)
				onFinished ();
			return;
		}
		currentTime += Time.deltaTime;
		if (currentTime >= delayTime) {
			this.enabled = false;
			currentTime = 0;
			bar.value = to;
			if (onFinished != null)
				onFinished ();
			return;
		}
		currentValue += Time.deltaTime * deltaValue / delayTime;
		// Wrapping keeps the value within 0 to 1. A negative delta occurs only with count 0 and a
		// target below the start.
		if (deltaValue >= 0 && currentValue >= 1) {
			currentValue--;
		} else if (deltaValue < 0 && currentValue <= 0) {
			currentValue++;
		}
		bar.value = currentValue;
	}

	public static void Begin (UIProgressBar bar,
	                          float to,
	                          float time = 1f,
	                          int count = 0,
	                          EventDelegate.Callback onFinish = null)
	{
		// If the bar is already at the clamped target, Begin returns without starting and without
		// calling onFinish.
		if (bar.value == Mathf.Clamp01 (to))
			return;
		UITweenBar comp = bar.gameObject.GetComponent<UITweenBar> ();
		if (comp == null)
			comp = bar.gameObject.AddComponent<UITweenBar> ();
		comp.currentTime = 0;
		comp.delayTime = time;
		comp.from = bar.value;
		comp.to = Mathf.Clamp01 (to);
		comp.count = Mathf.Clamp (count, 0, 10);
		comp.bar = bar;
		comp.enabled = true;
		comp.SetEnable ();
		comp.onFinished = onFinish;
	}
}
