/*
 * Shows floating text messages that animate and then destroy themselves. The static show call
 * creates a text under the given parent or the first UIRoot. It stores the text, size, color and
 * positions on the new instance, then calls InvalidNow at once or after a delay set by how many
 * texts are alive. CommitData applies those values and starts either the fade-and-move animation
 * or the pop-and-fade animation. A static count, raised in show and lowered in OnDestroy, staggers
 * both the start times and the panel depths.
 */
using UnityEngine;

public class FloatText : UIAutoCommitBehaviour
{
	public static string NORMAL = "normal";
	public static string SCALE = "scale";
	private UILabel mLblText;
	private string mText;
	private string mColor;
	private Vector3 mBegin;
	private Vector3 mAfter;
	private int mFontSize;
	private string mType;
	/// <summary>
	/// Number of texts created and not yet destroyed. It falls in OnDestroy, so it counts every
	/// destruction, not only Close.
	/// </summary>
	private static int mCount;
	/// <summary>
	/// Points to the most recently created text, and each show call overwrites it.
	/// </summary>
	private static FloatText mInstance;
	/// <summary>
	/// Shared by all instances: StartTween reads whatever the latest show call set, even for a text
	/// whose start was delayed.
	/// </summary>
	private static float mDuration;
	public string Text
	{
		get
		{
			return this.mText;
		}
		set
		{
			this.mText = value;
		}
	}
	public int FontSize
	{
		get
		{
			return this.mFontSize;
		}
		set
		{
			this.mFontSize = value;
		}
	}
	public string Color
	{
		set
		{
			this.mColor = value;
		}
	}
	public Vector3 Begin
	{
		get
		{
			return this.mBegin;
		}
		set
		{
			this.mBegin = value;
		}
	}
	public Vector3 After
	{
		get
		{
			return this.mAfter;
		}
		set
		{
			this.mAfter = value;
		}
	}
	protected override void Start()
	{
		this.mLblText = UnityHelper.GetLabel(base.transform, "Label");
		this.mLblText.text = string.Empty;
		base.Start();
	}
	protected override void CommitData()
	{
		base.CommitData();
		this.mLblText.fontSize = this.mFontSize;
		// The color string is put before the text as markup, for example "[ffffff]" + "Hi".
		this.mLblText.text = this.mColor + this.mText;
		this.mLblText.MakePixelPerfect();
		this.mLblText.transform.localPosition = this.mBegin;
		// A type that is neither NORMAL nor SCALE starts no tween, and nothing in this class then
		// closes the text.
		if (this.mType == FloatText.NORMAL)
		{
			this.StartTween();
		}
		if (this.mType == FloatText.SCALE)
		{
			this.StartScaleTween();
		}
	}
	public void StartTween()
	{
		TweenAlpha tweenAlpha = base.gameObject.AddComponent<TweenAlpha>();
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.duration = FloatText.mDuration;
		// The first fade-in end sets a 0.5 s delay and plays the fade in reverse. That registers a
		// Close on the next end, so the text fades in, holds, and then fades out and is destroyed.
		EventDelegate.Add(tweenAlpha.onFinished, delegate
		{
			tweenAlpha.delay = 0.5f;
			tweenAlpha.PlayReverse();
			EventDelegate.Add(tweenAlpha.onFinished, delegate
			{
				this.Close();
			});
		}, true);
		// The label moves from Begin to After over the same duration as the fade-in. With the
		// defaults it rises from (0,0) to (0,100) in 0.3 s.
		TweenPosition positionTween = TweenPosition.Begin(this.mLblText.transform.gameObject, tweenAlpha.duration, this.mAfter);
		positionTween.method = UITweener.Method.EaseIn;
	}
	public void StartScaleTween()
	{
		// The text pops from 0.9 to 1.2 scale in 0.1 s and settles back to 1 in 0.1 s. After 1 s
		// it fades out over 0.3 s and closes.
		base.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.1f, new Vector3(1.2f, 1.2f, 1.2f));
		EventDelegate.Add(tweenScale.onFinished, delegate
		{
			TweenScale.Begin(base.gameObject, 0.1f, Vector3.one);
		});
		UIDelayCall.Begin(base.gameObject, 1f, new EventDelegate.Callback(this.OnCreatTweenAlpa));
	}
	private void OnCreatTweenAlpa()
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, 0.3f, 0f);
		EventDelegate.Add(tweenAlpha.onFinished, delegate
		{
			this.Close();
		});
	}
	public static void show(string str, int fontSize = 40, string color = "[ffffff]", int beginX = 0, int beginY = 0, int afterX = 0, int afterY = 100, float duration = 0.3f, int depth = 888, bool IsCorss = false, string type = "normal", Transform parent = null)
	{
		FloatText.mDuration = duration;
		FloatText.mCount++;
		GameObject prefab = AssetManager.LoadAtControls("FloatText");
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (parent == null)
		{
			// Without a parent, the first UIRoot is used, so at least one UIRoot must exist.
			go.transform.parent = UIRoot.list[0].transform;
		}
		else
		{
			go.transform.parent = parent;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		UIPanel component = go.GetComponent<UIPanel>();
		// With the default depth of 888 and three live texts, this panel gets a depth of 891.
		component.depth = depth + FloatText.mCount;
		FloatText.mInstance = go.GetComponent<FloatText>();
		FloatText.mInstance.Text = str;
		FloatText.mInstance.FontSize = fontSize;
		FloatText.mInstance.Color = color;
		FloatText.mInstance.Begin = new Vector3((float)beginX, (float)beginY);
		FloatText.mInstance.After = new Vector3((float)afterX, (float)afterY);
		FloatText.mInstance.mType = type;
		if (!IsCorss)
		{
			// The delegate is bound to this instance now, so later show calls that reassign
			// mInstance do not change it. As the third live text, it starts after (3-1)×0.5 = 1 s,
			// while IsCorss starts it at once.
			UpdateManager.GetInstance().DelayCall(new VoidEventHandler(FloatText.mInstance.InvalidNow), (float)(FloatText.mCount - 1) * 0.5f);
		}
		else
		{
			FloatText.mInstance.InvalidNow();
		}
	}
	public void Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void OnDestroy()
	{
		FloatText.mCount--;
	}
}
