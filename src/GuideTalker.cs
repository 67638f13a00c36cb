/*
 * Guide dialogue box. Show stores the text and callback, resets the click flag and invalidates,
 * and CommitData then writes the text. A click on this object runs the stored callback at most
 * once per Show.
 */
using UnityEngine;

public class GuideTalker : UIAutoCommitBehaviour
{
	private EventDelegate.Callback mEventHandler;

	private UILabel mLbDesc;
	private UILabel mLbName;

	private string mDesc;

	private bool mIsClick;

	protected override void Start()
	{
		mLbDesc = UnityHelper.GetLabel(transform, "girl/Label");
		mLbName = UnityHelper.GetLabel(transform, "girl/Name");
		mLbName.text = XmlModel.GetLanguage("guide_girl");
		UIEventListener.Get(gameObject).onClick = OnClickScreen;
		base.Start();
	}

	private void OnClickScreen(GameObject go)
	{
		// mIsClick keeps repeated taps from running the callback again until the next Show resets
		// it.
		if (mEventHandler != null && !mIsClick)
		{
			mIsClick = true;
			mEventHandler();
		}
	}

	protected override void CommitData()
	{
		mLbDesc.text = mDesc;
	}

	public void Show(string desc, EventDelegate.Callback callback)
	{
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
		mDesc = desc;
		mIsClick = false;
		mEventHandler = callback;
		InvalidNow();
    }

	public void Hide()
	{
		if (gameObject.activeSelf)
			gameObject.SetActive(false);
	}
}
