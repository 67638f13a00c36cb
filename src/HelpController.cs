/*
 * Help window listing XmlHelp entries grouped by option_id. InitView builds one title item per
 * option, opens the first title and shows entry text in the scrolling label. Items report back
 * through OnClickItem: "Select" carries the title's UIToggle and "Click" carries the chosen
 * entry's text.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpController:Window
{
	private UILabel mLbText;
	private UITable mTable;
	private UIToggle mLastTitle;

	private List<XmlHelp> mAllDatas;
	private GameObject mPrefab;
	protected override void InitView()
	{
		HideTab();
        this.title = XmlModel.GetLanguage("com_help");
		mLbText = UnityHelper.GetLabel(transform, "View/TextScrollView/Label");
		mTable = UnityHelper.GetObject(transform, "View/TitleScrollView/ListContent").GetComponent<UITable>();
		mAllDatas = XmlModel.GetAll<XmlHelp>();
		mPrefab = AssetManager.LoadAtModule("HelpItemRender", "Help");
		CreateHelpItem();
		mTable.Reposition();
		// Sends a synthetic click to the first title so it starts open, then shows the text of the
		// first loaded entry.
		UICamera.Notify(mLastTitle.gameObject, "OnClick", null);
		ChangeSelect(mAllDatas[0].text);
	}

	private void CreateHelpItem()
	{
		// Options are scanned from 1 upward and must be contiguous. The first number with no
		// entries ends the loop, so any later option gets no title.
		for (int i = 1; i <= mAllDatas.Count; i++)
		{
			List<XmlHelp> xml = GetHelpByOption(i);
			if (xml.Count > 0)
			{
				GameObject item = GameObject.Instantiate(mPrefab) as GameObject;
				item.transform.parent = mTable.transform;
				item.transform.localScale = Vector3.one;
				item.name = "Title" + i;
				UIHelpItemRender render = item.GetComponent<UIHelpItemRender>();
				render.Data = xml;
				render.eventHandler = OnClickItem;
                if (i == 1)
                {
                    mLastTitle = item.GetComponent<UIToggle>();
                }
			}
			else
				break;
		}
	}

	private void OnClickItem(string type, object data)
	{
		if (type == "Select")
		{
            // When a different title is selected while the last one is still on, the last one is
            // sent a click too, and then the new toggle becomes mLastTitle.
            if (mLastTitle != null && mLastTitle.value && !data.Equals(mLastTitle))
			{
				UICamera.Notify(mLastTitle.gameObject, "OnClick", null);
			}
			mLastTitle = data as UIToggle;
		}
		else
			if (type == "Click")
		{
			ChangeSelect(data);
		}
	}

	protected virtual void ChangeSelect(object data)
	{
		if (data is string)
		{
			mLbText.text = data.ToString();
		}
	}

	protected List<XmlHelp> GetHelpByOption(int option){
		List<XmlHelp> data = new List<XmlHelp>();
		foreach (XmlHelp item in mAllDatas)
		{
			if (item.option_id == option)
				data.Add(item);
		}

		return data;
	}
}
