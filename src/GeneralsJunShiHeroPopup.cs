/*
 * A popup for placing a hero at a given position, or for taking down the hero already there. Show
 * instantiates the prefab and sets the current hero and position before Start runs. Start wires
 * the buttons and fills the list with heroes that are not on and have no positive is_counsellor.
 * Choosing a head asks for confirmation, then calls RequestCounsellor with posId; the Down button
 * calls it with 0. A "JunshiOn" notification from the model closes the popup, and closing also
 * unregisters that observer.
 */
using UnityEngine;

/// <summary>
/// 英雄选将弹窗
/// </summary>
public class GeneralsJunShiHeroPopup : UIAutoCommitBehaviour 
{
	private GlobalModel mGlobalModel;

	private GeneralsModel mModel;

	private UIListLayoutTiled mListContent;

	private ListCollection mChooseList;

	private UIButton mBtnClose;

	private UIButton mBtnDown;

	private UILabel mLblTitle;

	private UIGeneralsHeadRenderer mHead;

	private GeneralsItemValue mHeroValue;

	private GeneralsItemValue mCurSelete;

    /// <summary>
    /// The position passed to Show, sent with the request when a choice is confirmed.
    /// </summary>
    private int posId;

    #region  回调

    protected override void Start()
    {
		mModel = ModelManager.GetModel<GeneralsModel>();
		// This observer is removed in Close, so a reply to either request closes the popup once.
		mModel.AddObserver("JunshiOn", HeroControllerBack);
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mListContent = UnityHelper.Get<UIListLayoutTiled>(this.transform, "ScrollView/Layout");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralHeadItemRenderer", "Generals");
		mListContent.EventHandler = OnClickHeadHandler;
		mBtnClose = UnityHelper.GetButton(this.transform, "btnClose");
		EventDelegate.Add(mBtnClose.onClick, Close);

		mBtnDown = UnityHelper.GetButton(this.transform, "Down");
		EventDelegate.Add(mBtnDown.onClick, ClickDownJunshi);
		UnityHelper.GetLabel(mBtnDown, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_junShiDown");

		mLblTitle = UnityHelper.GetLabel(this.transform, "title");
		mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_xuanzheng");
		mHead = UnityHelper.Get<UIGeneralsHeadRenderer>(this.transform,"Hero");
		mHead.gameObject.SetActive(true);
		if (mHeroValue != null)
		{
			mHead.Data = mHeroValue;
		}
		else
		{
			mHead.gameObject.SetActive(false);
		}
		// Down is enabled only when a current hero exists, because ClickDownJunshi reads
		// mHeroValue.hero without a null check.
		mBtnDown.isEnabled = (mHeroValue != null);
		mChooseList = new ListCollection();
		SetListData();
		mCurSelete = null;
		base.Start();
    }
    #endregion

    #region 弹窗显示关闭
    private void SetListData()
	{
		mChooseList.Clear();
		// isDrag is reset on every hero, including those that are left out of the list.
		for (var i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
		{
            (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
            if (!(mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isOn
				&& (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).hero.is_counsellor <= 0)
			{
				mChooseList.Add((mGlobalModel.mHeroCollection[i] as GeneralsItemValue));
			}
		}
		mListContent.DataProvider = mChooseList;
	}

	public static void Show(int pos,GeneralsItemValue heroValue)
	{
		var go = AssetManager.LoadAtModule("GeneralsJunShiHeroPopup", "Generals");
		var copy = Object.Instantiate(go) as GameObject;
		var popup = copy.GetComponent<GeneralsJunShiHeroPopup>();
		popup.mHeroValue = heroValue;
		popup.posId = pos;
		PopupManager.AddPopup(copy);
        popup.InvalidNow();
	}

    private void OnClickHeadHandler(string type, object data)
    {
		if (data is GeneralsItemValue)
		{
			UpdateSelected(data as GeneralsItemValue);
		}
	}

	private void Close()
	{
        PopupManager.RemovePopup(this.gameObject);
		if (mModel != null)
		{
			mModel.RemoveObserver("JunshiOn", HeroControllerBack);
		}
	}
	#endregion
	#region 事务方法

	private void ClickDownJunshi()
	{
		// This sends the current hero's id with position 0, whereas a confirmed choice sends
		// posId.
		mModel.RequestCounsellor(mHeroValue.hero.hero_id,0);
	}

	private void HeroControllerBack(object data)
	{
		Close();
	}

	/// <summary>
	/// 更新选中
	/// </summary>
	/// <param name="value"></param>
	private void UpdateSelected(GeneralsItemValue value)
	{
		// The old item is cleared and both items are pushed through UpdateItem so their renderers
		// redraw. Clicking the same item again skips this step but still shows the confirmation.
		if (mCurSelete != value)
		{
			if (mCurSelete != null)
			{
				mCurSelete.isSelected = false;
				mChooseList.UpdateItem(mCurSelete);
			}
			mCurSelete = value;
			mCurSelete.isSelected = true;
			mChooseList.UpdateItem(mCurSelete);
		}
		var hero = XmlModel.Get<XmlHero>(value.hero.hero_id);
		Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_junshiOn"), hero.name), string.Empty, 3, null,
			delegate (uint deila)
			{
				// Only result 1 sends the request. Any other result leaves the popup open with the
				// item still selected.
				if (deila == 1)
				{
					mModel.RequestCounsellor(value.hero.hero_id, posId);
				}
			});
	}
	#endregion

}
