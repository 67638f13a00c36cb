/*
 * Title item in the help list. CommitData takes a List<XmlHelp>, removes the grid's old buttons,
 * sets the title from the first entry's option_explain and creates one button per entry. Clicking
 * the title raises "Select" with its UIToggle. Clicking a button raises "Click" with that entry's
 * text.
 */
using UnityEngine; 
using System.Collections.Generic;
public class UIHelpItemRender:UIItemRenderer{

	private UILabel mLbTitle;
	private UIGrid mGrid;
	private GameObject mButtonPrefab;
	private List<XmlHelp> mDatas;
	protected override void Start ()
	{
		mLbTitle = UnityHelper.GetLabel(transform,"lbTitle");
		mGrid = UnityHelper.Get<UIGrid>(transform,"Tween");
		mButtonPrefab = AssetManager.LoadAtModule("HelpButton","Help");
		UIEventListener.Get(gameObject).onClick = OnClickTitle;
		base.Start ();
	}

	protected override void CommitData()
	{ 
		if (mData is List<XmlHelp>)
		{ 
            mDatas = mData as List<XmlHelp>;
            for (int j = mGrid.transform.childCount - 1; j >= 0; j--)
            {
                Transform child = mGrid.transform.GetChild(j);
                // Unparenting before Destroy takes the child out of the grid at once, because
                // Destroy only takes effect at the end of the frame, so Reposition sees only the
                // new buttons.
                child.parent = null;
                GameObject.Destroy(child.gameObject);
            }
            if (mDatas.Count > 0)
            {
                mLbTitle.text = mDatas[0].option_explain;
                for (int i = 0; i < mDatas.Count; i++)
                {
					GameObject button = GameObject.Instantiate(mButtonPrefab) as GameObject;
					button.transform.parent = mGrid.transform;
					button.transform.localScale = Vector3.one;
					// OnClickButton parses this index name back to find the entry, so the name
					// must stay the index.
					button.name = i.ToString();
					UIEventListener.Get(button).onClick = OnClickButton;
					UILabel lb = UnityHelper.GetLabel(button,"Label");
					if (lb != null)
					{
						lb.text = mDatas[i].subkey_explain;
					}
                }
				mGrid.Reposition();
            }
        }
	}

	private void OnClickTitle(GameObject go)
	{
		if (eventHandler != null)
		{
			eventHandler("Select",gameObject.GetComponent<UIToggle>());
		}
	}
	private void OnClickButton(GameObject go)
	{
		if (eventHandler != null)
		{
			eventHandler("Click",mDatas[int.Parse(go.name)].text);
		}
	}
}
