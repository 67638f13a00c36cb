/*
 * Counts a UILabel's number up or down to a target over delayTime seconds, with optional text
 * placed before or after the number. The short Begin reads the starting number from the label, and
 * the full Begin sets up and enables the component. Update writes the truncated running value each
 * frame, then writes the exact target at the end before calling onFinished.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

[RequireComponent(typeof(UILabel))]
public class UITweenNumber : MonoBehaviour
{
	/// <summary>
	/// Matches any run of non-digit characters and is used to tell whether the label holds only
	/// digits.
	/// </summary>
	private const string regex = @"\D+";

	public float delayTime = 1f;
	public EventDelegate.Callback onFinished;
	public int from;
	public int to;
	public string text;
	public bool isFore;
	[HideInInspector]
	public UILabel label;
	private float currentTime;
	private float currentValue;
	private float deltaValue;

	public void SetEnable ()
	{
		currentValue = from;
		deltaValue = to - from;
	}

	void Start ()
	{
		SetEnable ();
	}

	void Update ()
	{
		if (label == null)
			return;
		if (delayTime == 0) {
			this.enabled = false;
			label.text = isFore ? text + to : to + text;
			if (onFinished != null)
				onFinished ();
			return;
		}
		currentTime += Time.deltaTime;
		if (currentTime >= delayTime) {
			this.enabled = false;
			currentTime = 0;
			label.text = isFore ? text + to : to + text;
			if (onFinished != null)
				onFinished ();
			return;
		}
		currentValue += Time.deltaTime * deltaValue / delayTime;
		// Example: from 0 to 100 over 1 second, the value after 0.25 s is 25; the cast truncates
		// toward zero.
		label.text = isFore ? text + (int)currentValue : (int)currentValue + text;
	}

	public static void Begin (UILabel label,
	                          int to,
	                          float time = 1f,
	                          string text = "",
	                          bool isFore = true,
	                          EventDelegate.Callback onFinish = null)
	{
		int from = 0;
		MatchCollection mc = Regex.Matches (label.text, regex);
		// Only an all-digit label is parsed, so text with a sign, space or letters starts the
		// count at 0. An all-digit value too large for int makes int.Parse throw
		// OverflowException.
		if (mc.Count <= 0 && label.text != string.Empty) {
			from = int.Parse (label.text);
		}
		Begin (label, from, to, time, text, isFore, onFinish);
	}

	public static void Begin (UILabel label,
	                          int from,
	                          int to,
	                          float time = 1f,
	                          string text = "",
	                          bool isFore = true,
	                          EventDelegate.Callback onFinish = null)
	{
		// Equal ends return at once without calling onFinish.
		if (from == to)
			return;
		UITweenNumber comp = label.gameObject.GetComponent<UITweenNumber> ();
		if (comp == null)
			comp = label.gameObject.AddComponent<UITweenNumber> ();
		comp.delayTime = time;
		comp.currentTime = 0;
		comp.to = to;
		comp.from = from;
		comp.text = text;
		comp.isFore = isFore;
		comp.label = label;
		comp.enabled = true;
		// SetEnable must come after from and to are set, because it derives the total change from
		// them.
		comp.SetEnable ();
		comp.onFinished = onFinish;
	}
}
