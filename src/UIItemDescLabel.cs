/*
 * Fills four child labels for type, value, title and description, showing each only when its text
 * is non-empty and giving all the same font size. It then records the resulting bounds size so
 * callers can lay it out.
 */
using UnityEngine;

public class UIItemDescLabel : MonoBehaviour
{
	protected UILabel mLbType;
	protected UILabel mLbValue;
	protected UILabel mLbTitle;
	protected UILabel mLbDesc;

	protected Vector3 mSize;
	public Vector3 size { get { return mSize; } }

	/// <summary>
	/// Lazy setup lets SetData work even when called before Start.
	/// </summary>
	private bool mIsInitialize = false;

	protected void Start()
	{
		if (!mIsInitialize) Initialize();
	}

	protected void Initialize()
	{
		mLbType = UnityHelper.GetLabel(transform, "lbType");
		mLbValue = UnityHelper.GetLabel(transform, "lbValue");
		mLbTitle = UnityHelper.GetLabel(transform, "lbTitle");
		mLbDesc = UnityHelper.GetLabel(transform, "lbDesc");
		mIsInitialize = true;
	}

	public void SetData(string type, int value, int fontSize = 26)
	{
		// The int overload formats the number and hides the title and description.
		SetData(type, value.ToString(), string.Empty, string.Empty, fontSize);
	}

	public void SetData(string type, string value, string title = "", string desc = "", int fontSize = 26)
	{
		if(!mIsInitialize) Initialize();
		if (type != string.Empty)
		{
			mLbType.gameObject.SetActive(true);
			mLbType.fontSize = fontSize;
			mLbType.text = type;
		}
		else mLbType.gameObject.SetActive(false);

		if (value != string.Empty)
		{
			mLbValue.gameObject.SetActive(true);
			mLbValue.fontSize = fontSize;
			mLbValue.text = value;
		}
		else mLbValue.gameObject.SetActive(false);

		if (title != string.Empty)
		{
			mLbTitle.gameObject.SetActive(true);
			mLbTitle.fontSize = fontSize;
			mLbTitle.text = title;
		}
		else mLbTitle.gameObject.SetActive(false);

		if (desc != string.Empty)
		{
			mLbDesc.gameObject.SetActive(true);
			mLbDesc.fontSize = fontSize;
			mLbDesc.text = desc;
		}
		else mLbDesc.gameObject.SetActive(false);

		// Measured after the labels are shown or hidden, so size reflects the current set of
		// texts.
		mSize = NGUIMath.CalculateRelativeWidgetBounds(transform).size;
	}
}
