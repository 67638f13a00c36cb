/*
 * Reuses one world boss ranking popup held in a static field. The first Show loads it from the
 * WorldBoss module prefab and registers it with PopupManager. Every Show then stores the ranking
 * list and the extra object, mValue, and forces an immediate commit. CommitData, Hide and
 * OnDestroy hand control on by method name through CallMethod.
 */
using System;
using UnityEngine;

public class WorldBossRankPopup : UIAutoCommitBehaviour
{
	public FamilyBossTopListValue mData;

	public object mValue;

	public static WorldBossRankPopup mInstance = null;

	public static void Show(FamilyBossTopListValue data, object obj, TypeEventHandler handler = null, Transform parent = null)
	{
		if (WorldBossRankPopup.mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtModule("WorldBossRankPopup", "WorldBoss");
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			WorldBossRankPopup.mInstance = go.GetComponent<WorldBossRankPopup>();
			PopupManager.AddPopup(go, true, true, parent);
		}
		WorldBossRankPopup.mInstance.mData = data;
		WorldBossRankPopup.mInstance.mValue = obj;
		WorldBossRankPopup.mInstance.InvalidNow();
	}

	protected override void CommitData()
	{
		base.CallMethod("CommitData", null);
	}

	public static void Hide()
	{
		if (WorldBossRankPopup.mInstance != null)
		{
			WorldBossRankPopup.mInstance.CallMethod("Close", null);
		}
	}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", null);
	}
}
