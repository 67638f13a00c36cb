/*
 * Shows a short text tip near a given transform, reusing one shared popup until it fades out. Show
 * builds the popup on first use, Open stores the position and text and starts the fade, and
 * CommitData applies them to the view. Close clears the shared instance, so the next Show builds a
 * fresh popup.
 */
using UnityEngine;

public class BuffTipsPopup : UIAutoCommitBehaviour
{
	private Transform mView;
	private UILabel mLbTips;
	private string mDesc;
	private Vector3 mPos;

	private static BuffTipsPopup mInstance = null;

	protected override void Start()
	{
		mView = UnityHelper.GetObject(transform, "View").transform;
		mLbTips = UnityHelper.GetLabel(mView, "Label");
		base.Start();
	}

	private void Close()
	{
		mInstance = null;
		PopupManager.RemovePopup(gameObject, true);
	}

	protected override void CommitData()
	{
		mView.localPosition = mPos;
		mLbTips.text = mDesc;
	}
		
	#region 公共方法

	public void Open( string desc, Transform parent, float offsetX, float offsetY)
    {
		// Converts the anchor's world position into the UI panel's local space, so the offsets
		// below are added in panel units.
		mPos = ModuleManager.UIPanel.transform.InverseTransformPoint(parent.position);
		mPos += new Vector3(offsetX, offsetY);
        mDesc = desc;
		// The tip holds at full opacity for 2 seconds, then fades to zero over 0.5 seconds, and
		// the end of the fade removes it.
		TweenAlpha ta = TweenAlpha.Begin(gameObject, 0.5f, 0);
		ta.from = 1;
		ta.delay = 2;
		EventDelegate.Add(ta.onFinished, Close, true);
    }

	public static void Show( string desc, Transform parent, float offsetX = 25f, float offsetY = -25f )
	{
		if (mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtModule("BuffTipsPopup", "City");
			GameObject go = GameObject.Instantiate(prefab) as GameObject;
			PopupManager.AddPopup(go, false, false, ModuleManager.UIPanel.transform);
			mInstance = go.GetComponent<BuffTipsPopup>();
		}
		mInstance.Open(desc, parent, offsetX, offsetY);
		mInstance.InvalidNow();
	}
	#endregion
}
