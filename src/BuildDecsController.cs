/*
 * Forwards Unity's destroy event through CallMethod under the name "OnDestroy".
 */
using LitJson;
using UnityEngine;

public class BuildDecsController : TabView
{
	private void OnDestroy()
	{
		CallMethod("OnDestroy", null);
	}
}
