/*
 * Shows one NPC opponent. Setting Data calls InvalidNow, and CommitData then looks up the
 * XmlMausoleumStrong row by npc_id and loads its npcImg model facing LEFTDOWN. A click sends
 * "ClickEnterBattle" with the data to eventHandler.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnderBattleNpcItem : UIAutoCommitBehaviour
{
    public TypeEventHandler eventHandler;

    private object mData;

    private Dictionary<int, UIActionAnimation> mSoldiers;

    protected override void Start()
    {
        mSoldiers = new Dictionary<int, UIActionAnimation>();
        UIEventListener.Get(gameObject).onClick = OnClickItem;
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            PalaceNpcInfoValue pnv = mData as PalaceNpcInfoValue;
            XmlMausoleumStrong xml = XmlModel.Get<XmlMausoleumStrong>(pnv.npc_id);
            LoadPlayer(xml.npcImg);
        }
    }

    private void LoadPlayer(string img)
    {
        CreatePlayer(AssetManager.GetHeroPrefabCache(img, UIActionAnimation.Dire.LEFTDOWN));
    }

    private void CreatePlayer(GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = transform;
        // The model is placed at 0.9 scale, 50 units up inside this item.
        go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        go.transform.localPosition = new Vector3(0, 50, 0);
        // Always keyed 0; a model left by an earlier commit on the same item is destroyed and replaced.
        UIActionAnimation old;
        if (mSoldiers.TryGetValue(0, out old) && old != null)
        {
            Object.Destroy(old.gameObject);
        }
        mSoldiers[0] = go.GetComponent<UIActionAnimation>();
    }

    public object Data
    {
        get { return mData; }
        set
        {
            // Any assignment, including null, triggers InvalidNow; CommitData draws nothing for
            // null.
            mData = value;
            InvalidNow();
        }
    }

    private void OnClickItem(GameObject go)
    {
        // eventHandler is called without a null check, so it must be assigned before the item can
        // be clicked.
        eventHandler("ClickEnterBattle", mData);
    }
}
