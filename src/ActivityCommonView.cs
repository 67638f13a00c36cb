/*
 * Base for activity tab views; destruction calls CallMethod with "OnDestroy", and subclasses
 * override it.
 */
using UnityEngine;

public class ActivityCommonView : TabView {
	protected virtual void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
