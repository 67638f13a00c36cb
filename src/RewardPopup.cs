/*
 * Shows a popup that lists rewards. CommitData takes a CommonRewardValue array or list, a string,
 * a string array or a TaskListValue, and turns each entry into a grid cell through AddItem. It
 * then sizes the background to the grid. Show sets the data, then InvalidNow, then PlayAnimation,
 * so CommitData sees the data and the auto tween starts right away. Auto popups close themselves;
 * manual ones close through OnConfirm, which then calls onClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardPopup : UIAutoCommitBehaviour
{
	public VoidEventHandler onClose;
	protected UIGrid mGrid;
	protected UILabel mLbTitle;
	protected UISprite mBackground;
	protected UIButton mBtnConfirm;
	
	protected GameObject mItemPrefab;
	protected GameObject mHeroPrefab;
	
	/// <summary>
	/// Title text and mode, stored by SetData and read by CommitData, OnConfirm and PlayAnimation.
	/// </summary>
	protected string mTitle;
	protected bool mIsAuto;
	protected object mData;

	protected override void Start()
	{
		mGrid = UnityHelper.Get<UIGrid>(transform, "Grid");
		mLbTitle = UnityHelper.GetLabel(transform, "Background/Label");
		mBackground = UnityHelper.GetSprite(transform, "Background");
		mBtnConfirm = UnityHelper.GetButton(transform, "btnConfirm");
		UnityHelper.GetLabel(mBtnConfirm.transform, "Label").text = XmlModel.GetLanguage("com_confirm");

		mItemPrefab = AssetManager.LoadAtControls("ItemItemRender");
		mHeroPrefab = AssetManager.LoadAtControls("HeroItemRender");

		base.Start();
	}

	protected override void CommitData()
	{
		if(mData is CommonRewardValue[])
		{
			CommonRewardValue[] array = mData as CommonRewardValue[];
			foreach(CommonRewardValue item in array)
			{
				AddItem(item);
			}
		}
		else if(mData is List<CommonRewardValue>)
		{
			List<CommonRewardValue> list = mData as List<CommonRewardValue>;
			foreach(CommonRewardValue item in list)
			{
				AddItem(item);
			}
		}
		else if(mData is string)
		{
			AddItem(mData);
		}
		else if(mData is string[])
		{
			string[] array = mData as string[];
			foreach(string item in array)
			{
				AddItem(item);
			}
		}
		//任务奖励
		else if(mData is TaskListValue)
		{
			// A task reward shows the drop_1 entries of its XmlMission, split on '|', each passed
			// as a string.
			TaskListValue data = mData as TaskListValue;
			XmlMission task = XmlModel.Get<XmlMission>(data.task_id);
			string[] dropPackage = task.drop_1.Split('|');
			
			for(int i = 0; i < dropPackage.Length; i++)
			{
				AddItem(dropPackage[i]);
			}
		}
		
		// The grid is enabled before Reposition so the new cells are laid out.
		mGrid.enabled = true;
		mGrid.Reposition();
		mLbTitle.text = mTitle;
		// Measured after the layout. The background adds 120 in auto mode or 250 with a confirm
		// button, so a 160-high grid gives 280 or 410.
		int height = (int)NGUIMath.CalculateRelativeWidgetBounds(mGrid.transform).size.y;
		mBtnConfirm.gameObject.SetActive(!mIsAuto);
		mBackground.height = height + (mIsAuto ? 120 : 250);
	}

	/// <summary>
	/// onClose fires only in manual mode, after removal; an auto popup never calls it.
	/// </summary>
	public void OnConfirm()
	{
		PopupManager.RemovePopup(gameObject, true);
		if(!mIsAuto && onClose != null)
		{
			onClose();
		}
	}
	
	/// <summary>
	/// A reward with bid 23 becomes a hero cell, and is skipped when no XmlHero matches its id.
	/// Everything else, strings included, goes to an item cell as raw data.
	/// </summary>
	protected void AddItem(object data)
	{
		if(data is CommonRewardValue && (data as CommonRewardValue).bid == 23)
		{
			XmlHero xmlHero = XmlModel.Get<XmlHero>((data as CommonRewardValue).id);
			if(xmlHero != null)
			{
				GameObject go = Instantiate<GameObject>(mHeroPrefab);
				go.transform.parent = mGrid.transform;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIHeroItemRenderer>().Data = xmlHero;
			}
		}
		else
		{
			GameObject go = Instantiate<GameObject>(mItemPrefab);
			go.transform.parent = mGrid.transform;
			go.transform.localScale = Vector3.one;
			go.GetComponent<UIItemItemRenderer>().Data = data;
		}
	}

	public void SetData(object data, string title, bool isAuto)
	{
		mData = data;
		mTitle = title;
		mIsAuto = isAuto;
	}

	/// <summary>
	/// Runs only in auto mode. The popup rises from y -100 to 0 with a fade-in, holds 1.5s, rises
	/// to y 100 while fading out, then removes itself.
	/// </summary>
	public void PlayAnimation()
	{
		if(mIsAuto)
		{
			TweenPosition animation = TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
			animation.method = UITweener.Method.EaseOut;
			animation.from = new Vector3(0f, -100f);
			
			TweenAlpha animation2 = TweenAlpha.Begin(gameObject, 0.2f, 1f);
			animation2.from = 0f;
			
			EventDelegate.Add(animation.onFinished, ()=>
			{
				GetComponent<UIPanel>().alpha = 1f;
				animation = TweenPosition.Begin(gameObject, 0.3f, new Vector3(0f, 100f));
				animation.delay = 1.5f;
				animation.method = UITweener.Method.EaseIn;
				
				animation2 = TweenAlpha.Begin(gameObject, 0.3f, 0f);
				animation2.delay = 1.5f;

				EventDelegate.Add(animation.onFinished, ()=>
                {
					PopupManager.RemovePopup(gameObject, true);
				}, true);

			}, true);
		}
	}

	public static void Show(object data, string title = "", bool isAuto = true, VoidEventHandler onClose=null)
	{
		GameObject prefab = AssetManager.LoadAtControls("RewardPopup");
		GameObject go = Object.Instantiate<GameObject>(prefab);
		// The second argument is true only for manual popups.
		PopupManager.AddPopup(go, !isAuto, false, null);
		RewardPopup script = go.GetComponent<RewardPopup>();
		script.SetData(data, title, isAuto);
		script.onClose = onClose;
		script.InvalidNow();
		script.PlayAnimation();
	}
}
