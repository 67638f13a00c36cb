/*
 * Activity tab entry that mirrors its ActTabData as a selection highlight, a flag badge with a
 * count, and a title. A click raises "Select" with the data.
 */
using UnityEngine;

public class UIActivityTabItemRender : UIItemRenderer {

	private GameObject mSelect;
	private GameObject mFlag;
	private UILabel mLbNum;
	private UILabel  mLbTitle;
	private UILabel mLbTime;
	private TweenPosition mTween;
	Vector3 mStartPoistion;

	public ActTabData data
	{
		// Null when the data is not an ActTabData.
		get{ return this.mData as ActTabData;}
	}

	protected override void Start ()
	{
		mLbTitle = UnityHelper.GetLabel(transform, "Title/Label");
		mStartPoistion = mLbTitle.transform.localPosition;
		mLbTime = UnityHelper.GetLabel(transform, "lbTime");
		mSelect = UnityHelper.GetObject(transform,"Select");
		this.mFlag = UnityHelper.GetObject(transform,"Flag");
		mLbNum = UnityHelper.GetLabel(mFlag,"Label");
		UIEventListener.Get(gameObject).onClick = OnSelectIcon;
		base.Start ();
	}

	protected override void CommitData ()
	{
		mSelect.SetActive(data.isSelect);
		mFlag.SetActive(data.isFlag);
		// Count text is set only for positive values; 0 or less leaves the badge label empty.
		if( data.num > 0 ){
			mLbNum.text = data.num.ToString();
		}else{
			mLbNum.text = string.Empty;
		}
        mLbTitle.text = data.title;
	}

	private void OnSelectIcon(GameObject go)
    {
		if( eventHandler != null ){
			eventHandler("Select", mData);
		}
	}
}
