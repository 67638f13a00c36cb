/*
 * Keeps one card renderer per hero in a formation grid and parents each card under the drag-drop
 * cell at that hero's position. Start collects the child cells, both models and the drag panel,
 * then builds the grid from the global model's hero list. UpdateCell can be called again to
 * rebuild: it reuses existing renderers and grows or shrinks the pool as needed. Cards report
 * moves and deletions to OnChangePosition, which forwards them with the current formation id to
 * the generals model. While a card is being dragged, the drag panel stays hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsGridController : Script
{
	private UIGeneralsDragDropSurface[] mCells;

	private List<UIGeneralsDesignCardRenderer> mRenderers;

	private GlobalModel mGlobalModel;

	private GeneralsModel mModel;

	private UIPanel mDragPanel;

	protected override void Start()
	{
		mRenderers = new List<UIGeneralsDesignCardRenderer>();
		mCells = GetComponentsInChildren<UIGeneralsDragDropSurface>();
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mModel = ModelManager.GetModel<GeneralsModel>();
		mDragPanel = UnityHelper.Get<UIPanel>(base.transform, "DragPanel");
		// The cells, models and panel are all looked up above, so this first fill has to stay
		// after them.
		UpdateCell(mGlobalModel.mXmlHeroValue);
		base.Start();
	}

	private void OnChangePosition(object data)
	{
		ASObject value = data as ASObject;
		mModel.DoChangePosition((int)value["hero_id"], (int)value["pos"], (int)value["isAdd"], mGlobalModel.currentFormId);
	}

	private void OnStartDrag()
	{
		mDragPanel.gameObject.SetActive(false);
	}

	private void OnEndDrag()
	{
		mDragPanel.gameObject.SetActive(true);
	}

	public void UpdateCell(List<XmlHero> heros)
	{
		int count = heros.Count;
		int count2 = mRenderers.Count;
		// The pool shrinks from the end so RemoveAt never shifts an index still to be visited. For
		// example, 5 renderers and 3 heroes destroys index 4 and then index 3. Equal counts fall
		// into the else branch, which adds nothing.
		if (count2 > count)
		{
			for (int num = count2 - 1; num >= count; num--)
			{
				Object.Destroy(mRenderers[num].gameObject);
				mRenderers.RemoveAt(num);
			}
		}
		else
		{
			GameObject prefab = AssetManager.LoadAtModule("GeneralsDesignCardItemRenderer", "Generals");
			for (int i = count2; i < count; i++)
			{
				GameObject go = Object.Instantiate(prefab) as GameObject;
				UIGeneralsDesignCardRenderer component = go.GetComponent<UIGeneralsDesignCardRenderer>();
				component.transform.localPosition = Vector3.zero;
				component.eventHandler = OnChangePosition;
				component.startDrag = OnStartDrag;
				component.endDrag = OnEndDrag;
				component.deleteEventHandler = OnChangePosition;
				mRenderers.Add(component);
			}
		}
		// Every cell is cleared first, so a cell whose hero has gone stops pointing at a card.
		for (int j = 0; j < mCells.Length; j++)
		{
			mCells[j].itemRenderer = null;
		}
		for (int k = 0; k < heros.Count; k++)
		{
			// The hero's pos indexes mCells directly, so it must lie within the range of cells
			// that GetComponentsInChildren found.
			UIGeneralsDragDropSurface uIGeneralsDragDropSurface = mCells[heros[k].pos];
			mRenderers[k].transform.parent = uIGeneralsDragDropSurface.transform;
			mRenderers[k].transform.localPosition = Vector3.zero;
			mRenderers[k].transform.localScale = Vector3.one;
			mRenderers[k].dataId = heros[k].id;
			mRenderers[k].CommitData();
			uIGeneralsDragDropSurface.itemRenderer = mRenderers[k].gameObject;
		}
	}

	private void OnDestroy()
	{
		UIGeneralsDesignCardRenderer.LastDragItem = null;
	}
}
