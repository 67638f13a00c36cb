/*
 * Dims the screen except for one rectangle and places four blocker widgets around it. The Show
 * overloads turn a Rect, an offset Rect or a Transform's widget bounds into mData, a rect whose x
 * and y are its centre in parent-local units with the origin at screen centre. After storing mData
 * they call InvalidNow, and CommitData then rebuilds the blockers, the mask pixels and the texture
 * alpha from mData. Start must run first because it creates the mask texture and the scale that
 * CommitMask uses.
 */
using UnityEngine;

public class GuideOverlay : UIAutoCommitBehaviour
{
	private UIWidget mTop;
	private UIWidget mBottom;
	private UIWidget mLeft;
	private UIWidget mRight;
	private UITexture mTexture;

	private Texture2D mMaskTexture2D;

	private bool mIsOverlay = false;
	private int  mTextureWidth;
	private int  mTextureHeight;
	private Vector2 mTextureScale;
	private Color mSourceColor;
	private Color mMaskColor;

	private Rect mData;

	protected override void Start()
	{
		mTop = UnityHelper.Get<UIWidget>(transform, "Top");
		mBottom = UnityHelper.Get<UIWidget>(transform, "Bottom");
		mLeft = UnityHelper.Get<UIWidget>(transform, "Left");
		mRight = UnityHelper.Get<UIWidget>(transform, "Right");

        mTexture = UnityHelper.Get<UITexture>(transform, "Texture");
		mTextureWidth =  mTexture.mainTexture.width;
        mTextureHeight = mTexture.mainTexture.height;

        mMaskTexture2D = new Texture2D(mTextureWidth, mTextureHeight, TextureFormat.ARGB32, false);
		mSourceColor = new Color(1, 1, 1, 0.5f);
		mMaskColor = new Color(1, 1, 1, 0);
		mTextureScale = new Vector2();
		// Mask pixels per screen unit, used by CommitMask to map rect coordinates into mask
		// pixels.
		mTextureScale.x = mTextureWidth / Config.RealWidth;
		mTextureScale.y = mTextureHeight / Config.RealHeight;

		mTexture.material = new Material(Shader.Find("Unlit/Transparent Colored With Mask"));
		// CommitMask writes mMaskColor (alpha 0) inside the rect and mSourceColor (alpha 0.5)
		// everywhere else in this texture.
		mTexture.material.SetTexture("_AlphaTex", mMaskTexture2D);

		mTexture.width = (int)Config.RealWidth + 4;
		mTexture.height = (int)Config.RealHeight + 4;

		base.Start();
	}

	protected override void CommitData()
	{
		CommitCollider();
		CommitMask();
		mTexture.alpha = mIsOverlay ? 1 : 0;
	}

	private void CommitMask()
	{
		// Adding half the screen size moves the centre-based rect to a bottom-left origin before
		// scaling. Example: screen width 1280, mData.x 0, width 200 and scale 1 give minX 540 and
		// maxX 740.
		float minX = mTextureScale.x * (mData.x - mData.width / 2 + Config.RealWidth / 2);
		float minY = mTextureScale.y * (mData.y - mData.height / 2 + Config.RealHeight / 2);
		float maxX = minX + mData.width * mTextureScale.x;
		float maxY = minY + mData.height * mTextureScale.y;
		// Every pixel is rewritten on each commit, so the cost grows with the texture size.
		for (int x = 0; x < mTextureWidth; x++)
		{
			for (int y = 0; y < mTextureHeight; y++)
			{
				if (x >= minX && x < maxX && y >= minY && y < maxY)
				{
					mMaskTexture2D.SetPixel(x, y, mMaskColor);
				}
				else
				{
					mMaskTexture2D.SetPixel(x, y, mSourceColor);
				}
			}
		}
		mMaskTexture2D.Apply(false);
	}

	private void CommitCollider()
	{
		// A zero width or height deactivates all four blockers, and nothing around the rect is
		// covered.
		if (mData.width == 0 || mData.height == 0)
        {
            mTop.gameObject.SetActive(false);
            mBottom.gameObject.SetActive(false);
            mLeft.gameObject.SetActive(false);
            mRight.gameObject.SetActive(false);
        }
        else
        {
            mTop.gameObject.SetActive(true);
            mBottom.gameObject.SetActive(true);
            mLeft.gameObject.SetActive(true);
            mRight.gameObject.SetActive(true);

        	Vector3 vecPosition = new Vector3();
        	Vector2 vecSize = new Vector2();

        	vecSize.x = Config.RealWidth;
        	// Top strip spans from the rect's top edge to the screen top. Example: screen height
        	// 720, mData.y 0, height 100 give height 360 - 50 = 310, centred at y 50 + 155 = 205;
        	// x stays 0 because vecPosition starts at zero.
        	vecSize.y = Config.RealHeight / 2 - mData.y - mData.height / 2;
        	vecPosition.y = mData.y + mData.height / 2 + vecSize.y / 2;
        	mTop.transform.localPosition = vecPosition;
        	mTop.width = (int)vecSize.x;
        	mTop.height = (int)vecSize.y;

        	vecSize.x = Config.RealWidth;
        	// Bottom strip mirrors the top. With the same numbers it gets height 310, centred at y
        	// -205.
        	vecSize.y = Config.RealHeight / 2 + (mData.y - mData.height / 2);
        	vecPosition.y = mData.y - mData.height / 2 - vecSize.y / 2;
        	mBottom.transform.localPosition = vecPosition;
        	mBottom.width = (int)vecSize.x;
        	mBottom.height = (int)vecSize.y;

        	vecPosition.y = mData.y;
        	// Left and right strips cover only the rect's own height at y = mData.y, filling the
        	// gaps between the top and bottom strips. Example: width 1280, mData.x 0, width 200
        	// give a left width of 540, centred at x -370.
        	vecSize.x = Config.RealWidth / 2 + (mData.x - mData.width / 2);
        	vecSize.y = mData.height;
        	vecPosition.x = mData.x - mData.width / 2 - vecSize.x / 2;
        	mLeft.transform.localPosition = vecPosition;
        	mLeft.width = (int)vecSize.x;
        	mLeft.height = (int)vecSize.y;

        	vecSize.x = Config.RealWidth / 2 - mData.x - mData.width / 2;
        	vecSize.y = mData.height;
        	vecPosition.x = mData.x + mData.width / 2 + vecSize.x / 2;
        	mRight.transform.localPosition = vecPosition;
        	mRight.width = (int)vecSize.x;
        	mRight.height = (int)vecSize.y;
        }
    }

	/// <summary>
	/// Only this overload can set isOverlay. Every other overload calls Show(rt), so the texture
	/// alpha they commit is 0.
	/// </summary>
	public void Show(Rect rt, bool isOverlay = false)
	{
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
		mData = rt;
		mIsOverlay = isOverlay;
		InvalidNow();
	}

	public void Show(Rect rt, Vector3 posOffset, Vector3 sizeOffset)
	{
		rt.x += posOffset.x;
		rt.y += posOffset.y;
		rt.width += sizeOffset.x;
		rt.height += sizeOffset.y;
		Show(rt);
	}

	public void Show(Transform trans)
	{
		Vector3 vec = Vector3.zero;
		Show(trans, vec, vec);
	}

	public void Show(Transform trans, Vector3 posOffset, Vector3 sizeOffset)
	{
		// The bounds supply only the size. The centre is the transform's world position mapped
		// into this overlay's parent space, so the hole is centred on the transform's pivot.
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);
		Vector3 vecPos = trans.position;
		Vector3 localPos = transform.parent.InverseTransformPoint(vecPos);

		Rect rt = new Rect();
		rt.x = localPos.x + posOffset.x;
		rt.y = localPos.y + posOffset.y;
		rt.width = bounds.size.x + sizeOffset.x;
		rt.height = bounds.size.y + sizeOffset.y;

		Show(rt);
	}

	/// <summary>
	/// Changes the texture alpha at once, but the next CommitData sets it back to 0 or 1 from
	/// mIsOverlay.
	/// </summary>
	public float Alpha
	{
		set
		{
			if (mTexture != null)
				mTexture.alpha = value;
		}
	}

	public void Hide()
	{
		if (gameObject.activeSelf)
			gameObject.SetActive(false);
	}
}
