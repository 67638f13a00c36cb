/*
 * Reuses one world boss rules popup held in a static field. The first Show loads it from the
 * WorldBoss module prefab and registers it with PopupManager. Every Show then sets status and
 * forces an immediate commit. CommitData, Hide and OnDestroy hand control on by method name
 * through CallMethod.
 */
using System;
using UnityEngine;

public class WorldBossRulePopup : UIAutoCommitBehaviour
{
	/// <summary>
	/// Defaults to 1 until Show overwrites it.
	/// </summary>
	public int status = 1;

	public static WorldBossRulePopup mInstance = null;

	public static void Show(int status, Transform parent = null)
	{
		if (WorldBossRulePopup.mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtModule("WorldBossRulePopup", "WorldBoss");
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			WorldBossRulePopup.mInstance = go.GetComponent<WorldBossRulePopup>();
			PopupManager.AddPopup(go, true, true, parent);
		}
		WorldBossRulePopup.mInstance.status = status;
		WorldBossRulePopup.mInstance.InvalidNow();
	}

	protected override void CommitData()
	{
		base.CallMethod("CommitData", null);
	}

	public static void Hide()
	{
		if (WorldBossRulePopup.mInstance != null)
		{
			WorldBossRulePopup.mInstance.CallMethod("Close", null);
		}
	}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", null);
	}
}
