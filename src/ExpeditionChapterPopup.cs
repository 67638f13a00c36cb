/*
 * Shows a singleton popup listing the expedition chapters up to the user's map_id. It scrolls the
 * list to the chapter that ExpeditionModel has open, and on confirm passes the centered chapter's
 * XML to the caller's handler. Show creates and registers the instance once, then stores the
 * handler and calls InvalidNow. CommitData fills the list, and its onValidate hook
 * ScrollToSelected positions the scroll view before turning on centering. Close clears mInstance,
 * so the next Show builds a new popup.
 */
using UnityEngine;

public class ExpeditionChapterPopup : UIAutoCommitBehaviour
{
    public static ExpeditionChapterPopup mInstance = null;

	private EventHandler eventHandler;

	private ExpeditionModel mModel;
	private ExpeditionChapterData mSelectedData;
	
	private UIListContent mList;
	private UICenterOnChild mCenter;

	private UIButton mBtnOK;
	private UILabel mLblOK;
	
	protected override void Start()
	{
		mModel = ModelManager.GetModel<ExpeditionModel>();

		mCenter = UnityHelper.Get<UICenterOnChild>(transform, "ScrollView/List");
		// Kept off until ScrollToSelected has placed the list; OnClickOK reads the chosen chapter
		// from its centeredObject.
		mCenter.enabled = false;
		
		mList = UnityHelper.Get<UIListContent>(transform, "ScrollView/List");
		mList.DataProvider = new ListCollection();
		mList.ItemRenderer = AssetManager.LoadAtModule("ExpeditionMapNameItemRenderer", "Expedition");
		mList.onValidate = ScrollToSelected;
		
		mBtnOK = UnityHelper.GetButton(transform, "Btn_OK");
		EventDelegate.Add(mBtnOK.onClick, OnClickOK);

		mLblOK = UnityHelper.GetLabel(transform, "Btn_OK/Label");
		mLblOK.text = XmlModel.GetLanguage("com_confirm");

		base.Start();
	}

	private void OnClickOK()
	{
		if (mCenter.centeredObject != null)
		{
			// If nothing is centered the handler is skipped, but the popup still closes.
			ExpeditionChapterData data = mCenter.centeredObject.GetComponent<UIExpeditionMapNameItemRenderer>().Data as ExpeditionChapterData;
			if (eventHandler != null)
				eventHandler(data.xml);
		}

		Hide();
	}

	private void ScrollToSelected()
	{
		// Row index of the selected chapter, with rows 45 units apart: chapter 24000003 is row 2,
		// which gives a clip offset of -90 and a scroll view y of 141.
		int num = mSelectedData.xml.id - 24000001;
		
		Vector2 offset = new Vector2(0, -num * 45);	
		mList.transform.parent.GetComponent<UIScrollView>().panel.clipOffset = offset;
		
		Vector3 pos = new Vector3(0, 51 + num * 45);	
		mList.transform.parent.localPosition = pos;
		
		mCenter.enabled = true;
	}
	
	protected override void CommitData()
	{
		mList.DataProvider.Clear();
		// Builds one row per chapter up to the user's map_id: map_id 24000003 gives ids 24000001
		// to 24000003.
		for(int i = 0; i < GlobalModel.GetUser().map_id - 24000000; ++i)
		{
			ExpeditionChapterData data = new ExpeditionChapterData();
			data.xml = XmlModel.Get<XmlExpeditionChapter>(24000001 + i);

			mList.childrenCount = GlobalModel.GetUser().map_id - 24000000;

			if (data.xml.id == mModel.nowMapID)
			{
				mSelectedData = data;
			}
			else
			{
				data.isSelected = false;
			}

			mList.DataProvider.Add(data);
		}
	}

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    private void Close()
    {
        mInstance = null;
        PopupManager.RemovePopup(gameObject);
    }

    public static void Show(EventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject exp = AssetManager.LoadAtModule("ExpeditionChapterPopup", "Expedition");
            GameObject obj = GameObject.Instantiate(exp) as GameObject;
            mInstance = obj.GetComponent<ExpeditionChapterPopup>();
            mInstance.Open(parent);
        }
        mInstance.eventHandler = handler;
        mInstance.InvalidNow();
    }
	
	private void OnClickClose()
	{
		Hide();
	}

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }

	protected void OnDestroy()
    {
      
    }
}
