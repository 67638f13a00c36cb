/*
 * Draws a guide marker at a given position, either a scaling ring or a hand. Both Show overloads
 * store the position, radius and mode and call InvalidNow. CommitData then places the object and
 * either plays the ring tweens or shows the hand. Hide deactivates the object.
 */
using UnityEngine;


/// <summary>
/// 引导箭头
/// </summary>
public class GuideArrow : UIAutoCommitBehaviour
{
	#region 变量声明
	/// <summary>
	/// 箭头宽度
	/// </summary>
	private const float WIDTH = 100.0f;

	/// <summary>
	/// 动画时间
	/// </summary>
	private const float DURATION = 0.5f;

	/// <summary>
	/// 是否光圈
	/// </summary>
	private bool mIsRing;

	/// <summary>
	/// 光圈GO
	/// </summary>
	private GameObject mRing;

	/// <summary>
	/// 手指箭头GO
	/// </summary>
	private GameObject mHand;

	/// <summary>
	/// 箭头位置
	/// </summary>
	private Vector3 mPosition;

	/// <summary>
	/// 光圈半径
	/// </summary>
	private float mRadius;

	/// <summary>
	/// 动画
	/// </summary>
	private TweenScale mTween;
	#endregion

	#region 继承方法
	/// <summary>
	/// 初始化函数
	/// </summary>
	protected override void Start ()
	{
		mRing = UnityHelper.GetObject(transform, "Ring");
		mHand = UnityHelper.GetObject(transform, "Hand");


		base.Start();
	}

	/// <summary>
	/// 数据更新
	/// </summary>
	protected override void CommitData ()
	{
		transform.localPosition = mPosition;

		if (mIsRing)
		{
			mRing.SetActive(true);
			mHand.SetActive(false);
			// Ring scale is the radius over the 100-unit width, so radius 130 gives 1.3. The ring
			// first shrinks from 10x to that scale in 0.4 s. The one-shot finish handler then
			// starts an endless 0.5 s ping-pong between 1.3 times that scale and the scale itself.
			float scale = mRadius / WIDTH;
			Vector3 finalScale = new Vector3(scale, scale, 1);
			mTween = TweenScale.Begin(mRing, 0.4f, finalScale);
			mTween.from = Vector3.one * 10;
			mTween.style = UITweener.Style.Once;
			mTween.method = UITweener.Method.EaseOut;
			EventDelegate.Add(mTween.onFinished, delegate ()
			{
				mTween = TweenScale.Begin(mRing, DURATION, finalScale);
				mTween.from = finalScale * 1.3f;
				mTween.style = UITweener.Style.PingPong;
				mTween.method = UITweener.Method.EaseInOut;
			}, true);
		}
		else
		{
			mRing.SetActive(false);
			mHand.SetActive(true);
			mHand.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// 计算旋转角度
	/// </summary>
	/// <returns>The anagle.</returns>
	/// <param name="direction">Direction.</param>
	private float CalulateAnagle(Vector3 direction)
	{
		// Axis-aligned directions are answered directly, which also avoids dividing by zero below.
		if (direction.x == 0)
		{
			return (direction.y > 0) ? 90 : -90;
		}

		if (direction.y == 0)
		{
			return (direction.x > 0) ? 0 : 180;
		}

		// Atan only covers -90 to 90 degrees, so left-pointing vectors are shifted by 180. (-1,-1)
		// gives 45-180 = -135 and (-1,1) gives -45+180 = 135, keeping results within -180 to 180.
		float angle = Mathf.Atan(direction.y / direction.x) * 180 / Mathf.PI;
		if (direction.x < 0 && direction.y < 0)
		{
			return angle - 180;
		}
		else if (direction.x < 0 && direction.y > 0)
		{
			return angle + 180;
		}
		else
		{
			return angle;
		}
	}
	#endregion

	#region 公共方法
	/// <summary>
	/// 显示箭头
	/// </summary>
	/// <param name="position">位置</param>
	/// <param name="radius">半径</param>
	/// <param name="isRing">是否为光圈</param>
	public void Show(Vector3 position, float radius, bool isRing)
	{
		// Activating first lets a hidden arrow be shown again.
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}

		mPosition = position;
		mRadius = radius;
		mIsRing = isRing;
		InvalidNow();
	}

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="rt">矩形大小</param>
	/// <param name="isRing">是否是光环</param>
	public void Show(Rect rt, bool isRing = false)
	{
		Vector3 position = new Vector3(rt.x, rt.y);
		// The larger side becomes the radius, clamped to 100..160: 80x40 gives 100, 130x90 gives
		// 130, and 120x200 gives 160.
		float radius = (rt.width > rt.height) ? rt.width : rt.height;
		if (radius < WIDTH)
		{
			radius = WIDTH;
		}
		else if (radius > WIDTH * 1.6f)
		{
			radius = WIDTH * 1.6f;
		}
		Show(position, radius, isRing);
	}

	/// <summary>
	/// 隐藏
	/// </summary>
	public void Hide()
	{
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}

		InvalidNow();
	}
	#endregion
}
