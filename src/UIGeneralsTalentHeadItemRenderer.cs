/*
 * Shows a talent head slot from GeneralsTalentHeadData, with light, selection, lock and
 * combination markers, and raises ClickHead with the data on click. Assigning Data calls
 * InvalidNow after storing the value.
 */
using UnityEngine;

public class UIGeneralsTalentHeadItemRenderer : UIItemRenderer {
	
	private UISprite mSpHead;
	private UISprite mSpBgLight;
	private UISprite mSelecter;
	private UISprite mLock;
	private UISprite mSpZuhe;
	protected override void Start() {
		mSpHead = UnityHelper.GetSprite(transform, "head");
		mSpBgLight = UnityHelper.GetSprite(transform, "bgLight");
		mSelecter = UnityHelper.GetSprite(transform, "select");
		mLock = UnityHelper.GetSprite(transform, "lock");
		mSpZuhe = UnityHelper.GetSprite(transform, "zuhe");
		UIEventListener.Get(gameObject).onClick = OnClickHead;
		base.Start();
	}
	
	protected override void CommitData() {
		if (mData != null) {
			GeneralsTalentHeadData value = (GeneralsTalentHeadData)mData;
			mSpBgLight.gameObject.SetActive(value.isLight);
			mSelecter.gameObject.SetActive(value.isSelect);
			mLock.gameObject.SetActive(value.isLock);
            mSpZuhe.gameObject.SetActive(value.isZuHe);
			// An empty slot hides the head and forces the lock on, overriding isLock.
			if (!value.isNull) {
				mSpHead.gameObject.SetActive(true);
				mSpHead.spriteName = value.spriteName;
			} else {
				mSpHead.gameObject.SetActive(false);
				mLock.gameObject.SetActive(true);
			}
		}
	}

	private void OnClickHead(GameObject go) {
		if (eventHandler != null) {
			eventHandler("ClickHead", mData);
		}
	}
	
	
	/// <summary>
	/// The getter only passes through; the setter is what adds the InvalidNow call.
	/// </summary>
	public override object Data {
		get {
			
			return base.Data;
		}
		set {
			base.Data = value;
			InvalidNow();
		}
	}

	
}
