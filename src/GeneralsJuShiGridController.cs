/*
 * Manages three counsellor slots: card renderers sit in drag-drop cells by slot, and a side list
 * shows one entry per slot with the bonus that counsellor grants. Start makes each cell open a
 * hero picker for its slot, subscribes to the "JunshiOn" notification and fills everything from
 * JunshiList. When that notification fires, JuShiFormData rebuilds from the global heroes whose
 * is_counsellor is above zero. Moving a card requests its new slot, and deleting a card requests
 * slot 0. OnDestroy drops the subscription.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsJuShiGridController : Script
{
	private UIGeneralsDragDropSurface[] mCells;

	private List<UIGeneralsDesignCardRenderer> mRenderers;

	private GlobalModel mGlobalModel;

	private GeneralsModel mGeneralsModel;

	private GameObject mShow1;

	private GameObject mShow2;

	private GameObject mShow3;

	private GameObject mNull1;

	private GameObject mNull2;

	private GameObject mNull3;

	private UIListContent mListContent;

	protected override void Start()
	{
		mRenderers = new List<UIGeneralsDesignCardRenderer>();
		mCells = GetComponentsInChildren<UIGeneralsDragDropSurface>();
		for (int i = 0; i < mCells.Length; i++)
		{
			UIEventListener.Get(mCells[i].gameObject).onClick = ClickChooseOnJun;
		}
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mGeneralsModel = ModelManager.GetModel<GeneralsModel>();
		// This subscription is paired with the RemoveObserver call in OnDestroy.
		mGeneralsModel.AddObserver("JunshiOn", JuShiFormData);
		mListContent = UnityHelper.Get<UIListContent>(base.transform, "JunShiScrollView/ListContent");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralsJunShiItemRender", "Generals");
		UpdateCell(mGlobalModel.JunshiList);
		base.Start();
	}

	private void OnChangePosition(object data)
	{
		ASObject aSObject = data as ASObject;
		mGeneralsModel.RequestCounsellor((int)aSObject["hero_id"], (int)aSObject["pos"]);
	}

	private void OnDeletePosition(object data)
	{
		ASObject aSObject = data as ASObject;
		mGeneralsModel.RequestCounsellor((int)aSObject["hero_id"], 0);
	}

	private void JuShiFormData(object data)
	{
		List<HeroValue> list = new List<HeroValue>();
		for (int i = 0; i < mGlobalModel.Heros.Count; i++)
		{
			// A non-zero is_counsellor is treated as the slot number, and zero as not assigned.
			if (mGlobalModel.Heros[i].is_counsellor > 0)
			{
				list.Add(mGlobalModel.Heros[i]);
			}
		}
		UpdateCell(list);
	}

	private ListCollection SetJunShiFormData(List<HeroValue> value)
	{
		ListCollection listCollection = new ListCollection();
		// There is one entry per slot, stored at index slot minus 1. A later hero with the same
		// slot replaces an earlier one.
		GeneralsJunShiData[] array = new GeneralsJunShiData[3];
		for (int i = 0; i < value.Count; i++)
		{
			GeneralsJunShiData generalsJunShiData = new GeneralsJunShiData();
			XmlHero xmlHero = XmlModel.Get<XmlHero>(value[i].hero_id);
			generalsJunShiData.isNum = value[i].is_counsellor;
			// An att_typeid of 1 gets the physical-attack label, and any other value gets the
			// spell-attack label.
			generalsJunShiData.attribute = ((xmlHero.att_typeid != 1) ? XmlModel.GetLanguage("generalsHeroPopu_spellAttack") : XmlModel.GetLanguage("generalsHeroPopu_physicalAttack"));
			generalsJunShiData.proportion = "5%";
			List<float> allDataTypeNum = mGlobalModel.GetAllDataTypeNum(value[i]);
			// The bonus is 5% of a stat chosen by slot: slot 1 reads index 0, slot 2 reads index 2
			// and slot 3 reads index 4. For example, 1234.7 floors to 1234, times 0.05 gives 61.7,
			// which floors to 61. Any other slot leaves num unset.
			switch (generalsJunShiData.isNum)
			{
			case 1:
				generalsJunShiData.num = Mathf.FloorToInt((float)Mathf.FloorToInt(allDataTypeNum[0]) * 0.05f).ToString();
				break;
			case 2:
				generalsJunShiData.num = Mathf.FloorToInt((float)Mathf.FloorToInt(allDataTypeNum[2]) * 0.05f).ToString();
				break;
			case 3:
				generalsJunShiData.num = Mathf.FloorToInt((float)Mathf.FloorToInt(allDataTypeNum[4]) * 0.05f).ToString();
				break;
			}
			generalsJunShiData.title = generalsJunShiData.isNum;
			generalsJunShiData.hasData = true;
			if (generalsJunShiData.isNum > 0)
			{
				// isNum must be between 1 and 3 here, because it indexes the three-element array.
				array[generalsJunShiData.isNum - 1] = generalsJunShiData;
			}
		}
		// Empty slots get a placeholder with hasData false, so the list always holds three entries
		// in slot order.
		for (int j = 0; j < 3; j++)
		{
			if (array[j] == null)
			{
				GeneralsJunShiData generalsJunShiData2 = new GeneralsJunShiData();
				generalsJunShiData2.hasData = false;
				generalsJunShiData2.isNum = j + 1;
				generalsJunShiData2.title = j + 1;
				array[j] = generalsJunShiData2;
			}
			listCollection.Add(array[j]);
		}
		return listCollection;
	}

	public void UpdateCell(List<HeroValue> heros)
	{
		mListContent.DataProvider = SetJunShiFormData(heros);
		int count = heros.Count;
		int count2 = mRenderers.Count;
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
				component.transform.localPosition = new Vector3(-5f, 5f, 0f);
				component.eventHandler = OnChangePosition;
				component.deleteEventHandler = OnDeletePosition;
				mRenderers.Add(component);
			}
		}
		for (int j = 0; j < mCells.Length; j++)
		{
			mCells[j].itemRenderer = null;
		}
		for (int k = 0; k < heros.Count; k++)
		{
			// Slot 1 maps to mCells[0], so the cell order must follow the slot order.
			UIGeneralsDragDropSurface uIGeneralsDragDropSurface = mCells[heros[k].is_counsellor - 1];
			mRenderers[k].transform.parent = uIGeneralsDragDropSurface.transform;
			mRenderers[k].transform.localPosition = Vector3.zero;
			mRenderers[k].transform.localScale = Vector3.one;
			mRenderers[k].dataId = heros[k].hero_id;
			mRenderers[k].CommitData();
			uIGeneralsDragDropSurface.itemRenderer = mRenderers[k].gameObject;
		}
	}

	private void ClickChooseOnJun(GameObject go)
	{
		if (!(go != null))
		{
			return;
		}
		// A cell's name picks the slot passed to the picker popup. Cells with any other name do
		// nothing.
		switch (go.name)
		{
		case "Cell1":
			GeneralsJunShiHeroPopup.Show(1, null);
			break;
		case "Cell2":
			GeneralsJunShiHeroPopup.Show(2, null);
			break;
		case "Cell3":
			GeneralsJunShiHeroPopup.Show(3, null);
			break;
		}
	}

	private void OnDestroy()
	{
		UIGeneralsDesignCardRenderer.LastDragItem = null;
		// mGeneralsModel is null when Start never ran, and then there is no observer to remove.
		if (mGeneralsModel != null)
		{
			mGeneralsModel.RemoveObserver("JunshiOn", JuShiFormData);
		}
	}
}
