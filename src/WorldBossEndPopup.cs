/*
 * Reuses one end-of-battle reward popup held in a static field. The first Show loads it from the
 * WorldBoss module prefab and registers it with PopupManager. Every Show then stores the reward
 * value and forces an immediate commit. CommitData, Hide and OnDestroy hand control on by method
 * name through CallMethod.
 */
using System;
using UnityEngine;

public class WorldBossEndPopup : UIAutoCommitBehaviour
{
	public BossEndRewardValue mData;

	public object mValue;

	public static WorldBossEndPopup mInstance = null;

	public static void Show(BossEndRewardValue val = null, TypeEventHandler handler = null, Transform parent = null)
	{
		if (WorldBossEndPopup.mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtModule("WorldBossEndPopup", "WorldBoss");
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			WorldBossEndPopup.mInstance = go.GetComponent<WorldBossEndPopup>();
			PopupManager.AddPopup(go, true, true, parent);
		}
		WorldBossEndPopup.mInstance.mData = val;
		WorldBossEndPopup.mInstance.InvalidNow();
	}

	protected override void CommitData()
	{
		base.CallMethod("CommitData", null);
	}

	public static void Hide()
	{
		if (WorldBossEndPopup.mInstance != null)
		{
			WorldBossEndPopup.mInstance.CallMethod("Close", null);
		}
	}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", null);
	}
}
