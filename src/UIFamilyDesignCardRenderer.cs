/*
 * A draggable member card drawn from its public user_id, avatar_id, pos and Nickname whenever
 * CommitData runs. Each card sits under a UIGeneralsDragDropSurface. Dropping it on another
 * surface moves or swaps cards and reports through eventHandler, while dropping it on no surface
 * reports through deleteEventHandler. LastDragItem holds the card most recently picked up.
 */
using System;
using UnityEngine;

public class UIFamilyDesignCardRenderer : UIDragDropItem
{
	public static UIFamilyDesignCardRenderer LastDragItem;
	private UISprite body;
	private UILabel mName;
	private UISprite mSprBack;
	public EventHandler eventHandler;
	public EventHandler deleteEventHandler;
	public VoidEventHandler startDrag;
	public VoidEventHandler endDrag;
	public int user_id;
	public int avatar_id;
	public int pos;
	public string Nickname;
	private bool mIsInitialize;

	protected override void Start()
	{
		// Initialize runs once, from whichever of Start or CommitData comes first, guarded by
		// mIsInitialize.
		if (!this.mIsInitialize)
		{
			this.Initialize();
		}
	}

	protected virtual void Initialize()
	{
		base.Start();
		this.body = UnityHelper.GetSprite(this.transform, "Body");
		this.mName = UnityHelper.GetLabel(this.transform, "Name");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "Border/Sprite");
		this.mIsInitialize = true;
	}

	protected override void OnDragDropStart()
	{
		UIFamilyDesignCardRenderer.LastDragItem = this;
		if (this.startDrag != null)
		{
			this.startDrag();
		}
		base.OnDragDropStart();
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		// component is the surface found on mParent. The target surface is looked up on the hit
		// object first, then on that object's parent.
		UIGeneralsDragDropSurface component = this.mParent.GetComponent<UIGeneralsDragDropSurface>();
		UIGeneralsDragDropSurface uIGeneralsDragDropSurface = null;
		if (surface != null)
		{
			uIGeneralsDragDropSurface = surface.GetComponent<UIGeneralsDragDropSurface>();
			if (uIGeneralsDragDropSurface == null && surface.transform.parent != null)
			{
				uIGeneralsDragDropSurface = surface.transform.parent.GetComponent<UIGeneralsDragDropSurface>();
			}
		}
		if (uIGeneralsDragDropSurface != null)
		{
			// If the target already holds a card, the two swap: each card is reparented, both
			// tween back to the origin, and the surfaces exchange their itemRenderer references.
			// If the target is empty, it takes the card and the source surface is left empty.
			if (uIGeneralsDragDropSurface.itemRenderer != null)
			{
				this.transform.parent = uIGeneralsDragDropSurface.transform;
				uIGeneralsDragDropSurface.itemRenderer.transform.parent = component.transform;
				this.AdjustPosition(component.itemRenderer);
				this.AdjustPosition(uIGeneralsDragDropSurface.itemRenderer);
				GameObject itemRenderer = component.itemRenderer;
				component.itemRenderer = uIGeneralsDragDropSurface.itemRenderer;
				uIGeneralsDragDropSurface.itemRenderer = itemRenderer;
			}
			else
			{
				this.transform.parent = uIGeneralsDragDropSurface.transform;
				this.AdjustPosition(component.itemRenderer);
				uIGeneralsDragDropSurface.itemRenderer = component.itemRenderer;
				component.itemRenderer = null;
			}
			// A move to a different position sends flag 1 with the user and the new position.
			// Dropping back on the same position sends nothing.
			if (this.eventHandler != null && component.position != uIGeneralsDragDropSurface.position)
			{
				ASObject t = new ASObject();
				t["oldUserid"] = this.user_id;
				t["chargeNewPos"] = uIGeneralsDragDropSurface.position;
				t["flag"] = 1;
				this.eventHandler(t);
			}
		}
		else
		{
			// A drop outside any surface sends flag 2 with position -1, then tweens the source
			// surface's card back to its origin.
			ASObject t2 = new ASObject();
			t2["oldUserid"] = this.user_id;
			t2["chargeNewPos"] = -1;
			t2["flag"] = 2;
			this.deleteEventHandler(t2);
			this.AdjustPosition(component.itemRenderer);
		}
		if (this.mCollider != null)
		{
			this.mCollider.enabled = true;
		}
		if (this.endDrag != null)
		{
			this.endDrag();
		}
	}

	private void AdjustPosition(GameObject go)
	{
		if (go != null)
		{
			// Reuses or adds a TweenPosition and replays it from the current local position to
			// zero over 0.2 seconds.
			TweenPosition tweenPosition = go.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				tweenPosition = go.AddComponent<TweenPosition>();
			}
			tweenPosition.from = go.transform.localPosition;
			tweenPosition.to = Vector3.zero;
			tweenPosition.duration = 0.2f;
			tweenPosition.ResetToBeginning();
			tweenPosition.enabled = true;
		}
	}

	public void CommitData()
	{
		if (!this.mIsInitialize)
		{
			this.Initialize();
		}
		this.body.spriteName = "h" + this.avatar_id.ToString();
		this.body.MakePixelPerfect();
		this.mName.text = this.Nickname;
		// The border is red for pos 0 and blue for any other pos.
		if (this.pos == 0)
		{
			this.mSprBack.spriteName = "red";
		}
		else
		{
			this.mSprBack.spriteName = "blue";
		}
	}
}
