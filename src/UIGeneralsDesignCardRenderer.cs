/*
 * Shows one hero card by id and lets it be dragged between numbered slots. A drop on another slot
 * moves or swaps the card GameObjects, tweens them into place and reports the new slot through
 * eventHandler. A drop on a head renderer reports a removal through deleteEventHandler instead.
 * Slot positions above 20 are reported with 20 subtracted and isAdd -1. Clicking opens one of two
 * hero popups, chosen by the same position threshold.
 */
using System;
using System.Linq;
using UnityEngine;

public class UIGeneralsDesignCardRenderer : UIDragDropItem {

    /// <summary>
    /// Set to the card being dragged whenever a drag starts; nothing here clears it on release.
    /// </summary>
    public static UIGeneralsDesignCardRenderer LastDragItem;

	private GlobalModel mModel;
    private GeneralsModel mGeneralsModel;
	private UISprite body;
	private UILabel mName;

	public EventHandler eventHandler;
	public EventHandler deleteEventHandler;

	public VoidEventHandler startDrag;
	public VoidEventHandler endDrag;

    public int dataId;

    /// <summary>
    /// Guards Initialize so base.Start and the lookups run once, whether CommitData or Start comes
    /// first.
    /// </summary>
    private bool mIsInitialize;
    private UISprite mSpBorder;


    protected override void Start()
    {
        if (!mIsInitialize) {
			Initialize();
		}
    }

    /// <summary>
    /// Runs base.Start here rather than in Start, so CommitData can set the card up before Unity
    /// calls Start.
    /// </summary>
    protected virtual void Initialize()
    {
        base.Start();
		mModel = ModelManager.GetModel<GlobalModel>();
        mGeneralsModel = ModelManager.GetModel<GeneralsModel>();
		body = UnityHelper.GetSprite(transform, "Body");
		mName = UnityHelper.GetLabel(transform, "Name");
		UIEventListener.Get(gameObject).onClick = ClickItem;
        mIsInitialize = true;

        mSpBorder = UnityHelper.GetSprite(transform, "Border/Sprite");
    }

    protected override void OnDragDropStart() {
        LastDragItem = this;
		if (startDrag != null) {
			startDrag();
		}
		base.OnDragDropStart();
	}
    protected override void OnDragDropRelease(GameObject surface)
    {
        // Slot the card was dragged from, taken from mParent.
        UIGeneralsDragDropSurface source = mParent.GetComponent<UIGeneralsDragDropSurface>();
        UIGeneralsDragDropSurface target = null;
        UIGeneralsHeadRenderer headRender = null;
        if (surface != null)
        {
            target = surface.GetComponent<UIGeneralsDragDropSurface>();
            // A drop can land on a child of the slot, such as the card sitting in it, so the
            // parent is checked too.
            if (target == null && surface.transform.parent != null)
            {
                target = surface.transform.parent.GetComponent<UIGeneralsDragDropSurface>();
            }
        }
        if (target != null)
        {
            // For an occupied slot, the two cards trade parents, both tween to their new slot's
            // origin, and the slots' itemRenderer references are swapped.
            if (target.itemRenderer != null)
            {

                transform.parent = target.transform;
                target.itemRenderer.transform.parent = source.transform;

                AdjustPosition(source.itemRenderer);
                AdjustPosition(target.itemRenderer);

                GameObject temp = source.itemRenderer;
                source.itemRenderer = target.itemRenderer;
                target.itemRenderer = temp;
            }
            else
            {
                transform.parent = target.transform;

                AdjustPosition(source.itemRenderer);
                target.itemRenderer = source.itemRenderer;
                source.itemRenderer = null;
            }
            // Dropping back on a slot with the same position sends no event.
            if (eventHandler != null && source.position != target.position)
            {
                ASObject data = new ASObject();
                // For example, target position 23 sends pos 3 with isAdd -1, while 5 sends pos 5
                // with isAdd 1.
                if (target.position > 20)
                {
                    data["hero_id"] = dataId;
                    data["pos"] = target.position - 20;
                    data["isAdd"] = -1;
                }
                else
                {
                    data["hero_id"] = dataId;
                    data["pos"] = target.position;
                    data["isAdd"] = 1;
                }
                eventHandler(data);
            }

        }
        else
        {
            if (surface != null)
            {
                // No slot was hit, so a drop on a head renderer counts as removing this hero.
                headRender = surface.GetComponent<UIGeneralsHeadRenderer>();
            }
            if (headRender != null)
            {
                ASObject data = new ASObject();
                data["hero_id"] = dataId;
                // A source slot below 20 sends its own position with isAdd 0; otherwise pos is 0
                // and isAdd -1.
                if (source.position < 20)
                {
                    data["pos"] = source.position;
                    data["isAdd"] = 0;
                }
                else
                {
                    data["pos"] = 0;
                    data["isAdd"] = -1;
                }
                deleteEventHandler(data);
            }
            // Whatever the outcome, the card in the source slot tweens back to its origin.
            AdjustPosition(source.itemRenderer);
        }

        
        // This override does not call the base release, so the collider is re-enabled here.
        if (mCollider != null)
        {
            mCollider.enabled = true;
        }

        if (endDrag != null)
        {
            endDrag();
        }
    }


    /// <summary>
    /// Reuses or adds a TweenPosition and restarts it from the current local position to zero over
    /// 0.2 seconds; a null object is ignored.
    /// </summary>
    private void AdjustPosition(GameObject go)
    {
        if (go != null)
        {
            TweenPosition pos = go.GetComponent<TweenPosition>();
            if (pos == null)
            {
                pos = go.AddComponent<TweenPosition>();
            }
            pos.from = go.transform.localPosition;
            pos.to = Vector3.zero;
            pos.duration = 0.2f;
            pos.ResetToBeginning();
            pos.enabled = true;
        }
    }

	/// <summary>
	/// Can run before Start, so it initialises on demand before reading the lookups.
	/// </summary>
	public void CommitData() {

        if (!mIsInitialize) {
			Initialize();
		}
		XmlHero xmlHero = XmlModel.Get<XmlHero>(dataId);

		body.spriteName = "h" + dataId;
		mName.text = xmlHero.name;

        // There is no break, so if several entries share the id, the last one sets the border.
        for (int i = 0; i < mModel.mHeroCollection.Count; i++)
        {
            if ((mModel.mHeroCollection[i] as GeneralsItemValue).hero.hero_id == dataId)
            {
                // Star 3 or lower uses item_slot3, star 7 uses item_slot6, and other stars map
                // directly, e.g. star 5 gives item_slot5.
                if ((mModel.mHeroCollection[i] as GeneralsItemValue).hero.star <= 3)
                {
                    mSpBorder.spriteName = "item_slot3";
                }
                else if ((mModel.mHeroCollection[i] as GeneralsItemValue).hero.star == 7)
                {
                    mSpBorder.spriteName = "item_slot6"; 
                }
                else
                    mSpBorder.spriteName = "item_slot" + (mModel.mHeroCollection[i] as GeneralsItemValue).hero.star; 
            }
        }
	}
    private void ClickItem(GameObject go)
    {
        // Falls back to a new empty GeneralsItemValue when no entry matches dataId.
        GeneralsItemValue tmp = new GeneralsItemValue();
        for (int i = 0; i < mModel.mHeroCollection.Count; i++)
        {
            if ((mModel.mHeroCollection[i] as GeneralsItemValue).hero.hero_id == dataId)
            {
                tmp = mModel.mHeroCollection[i] as GeneralsItemValue;
                break;
            }

        }
        // The slot position comes from the nearest parent slot; above 20, the popup gets the
        // position minus 20.
        if (go.GetComponentInParent<UIGeneralsDragDropSurface>().position > 20)
        {
            GeneralsJunShiHeroPopup.Show(go.GetComponentInParent<UIGeneralsDragDropSurface>().position - 20, tmp);
        }
        else
        {
            GeneralsHeroPopup.Show(mGeneralsModel.mCurHeroItem, tmp, null, false, null);
        }
    }
}
