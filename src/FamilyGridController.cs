/*
 * Places family team member cards onto the drag-and-drop slots found among this object's children.
 * UpdateCell resizes a pool of card renderers to match the member array and clears every slot. It
 * then parents each card under the slot indexed by the member's Pos and fills in its fields. Card
 * callbacks hide the drag panel while a card is dragged. Moves and deletions are forwarded to
 * FamilyModel as a position-change request.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FamilyGridController : MonoBehaviour {
    private UIGeneralsDragDropSurface[] mMembers;
    private List<UIFamilyDesignCardRenderer> mRenderers;
    private FamilyModel mFamilyModel;
    private UIPanel mDragPanel;
    /// <summary>
    /// Guards the one-time setup so UpdateCell can run it before Unity calls Start.
    /// </summary>
    private bool isStart = false;
	
    void Start () 
    {
        if (! isStart)
        {
            mRenderers = new List<UIFamilyDesignCardRenderer>();
            mMembers = GetComponentsInChildren<UIGeneralsDragDropSurface>();
            mFamilyModel = ModelManager.GetModel<FamilyModel>();
            mDragPanel = UnityHelper.Get<UIPanel>(transform, "DragPanel");
            
            isStart = true;
        }
    }

    //转换位置
    private void OnChangePosition(System.Object data)
    {
        // Handles both the move and delete callbacks: reads oldUserid, chargeNewPos and flag from
        // the ASObject as ints and sends them in one request.
        ASObject dataAS = data as ASObject;
        mFamilyModel.RequestTianxiaChangePos(
            (int)dataAS["oldUserid"],
            (int)dataAS["chargeNewPos"],
            (int)dataAS["flag"]
            );
    }
    //开始拖拽
    private void OnStartDrag()
    {
        // The drag panel is hidden for the length of a drag and shown again by OnEndDrag.
        mDragPanel.gameObject.SetActive(false);
    }
    //结束拖拽
    private void OnEndDrag()
    {
        mDragPanel.gameObject.SetActive(true);
    }

    //刷新数据
    public void UpdateCell(BattleTeamMemberListValue[] heros)
    {
        if (!isStart)
        {
            this.Start();
        }
        int len = heros.Length;
        int curLen = mRenderers.Count;
        // Resizes the pool. Extra cards are destroyed from the end, and missing ones are
        // instantiated. For example, 5 cards and 3 members destroys indexes 4 then 3, while 2
        // cards and 4 members adds two new cards.
        if (curLen > len)
        {
            for (int i = curLen - 1; i >= len; i--)
            {
                Destroy(mRenderers[i].gameObject);
                mRenderers.RemoveAt(i);
            }
        }
        else
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyDesignCardItemRenderer", "Family");
            for (int i = curLen; i < len; i++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(prefab);
                UIFamilyDesignCardRenderer render = go.GetComponent<UIFamilyDesignCardRenderer>();
                // Temporary position only; the placement loop below resets it to zero under its
                // slot.
                render.transform.localPosition = new Vector3(-5,5,0);
                render.eventHandler = OnChangePosition;
                render.startDrag = OnStartDrag;
                render.endDrag = OnEndDrag;
                render.deleteEventHandler = OnChangePosition;
                mRenderers.Add(render);
            }
        }
        // Every slot is cleared first, so a slot with no member ends up with no renderer.
        for (int i = 0; i < mMembers.Length; i++)
        {
            mMembers[i].itemRenderer = null;
        }

        for (int i = 0; i < heros.Length; i++)
        {
            // Pos indexes mMembers directly, so each member's Pos must be within the slot count
            // found at setup.
            UIGeneralsDragDropSurface drag = mMembers[heros[i].Pos];
            mRenderers[i].transform.parent = drag.transform;
            mRenderers[i].transform.localPosition = Vector3.zero;
            mRenderers[i].transform.localScale = Vector3.one;
            mRenderers[i].user_id = heros[i].User_id;
            mRenderers[i].pos = heros[i].Pos;
            mRenderers[i].avatar_id = heros[i].AvatarID;
            mRenderers[i].Nickname = heros[i].Nickname;
            mRenderers[i].CommitData();
            drag.itemRenderer = mRenderers[i].gameObject;
        }
    }
    void OnDestroy()
    {
        // LastDragItem is static, so it is cleared here to keep it from pointing at a card in this
        // destroyed grid.
        UIFamilyDesignCardRenderer.LastDragItem = null;
    }
}
