/*
 * Shows a newly summoned hero. Show stores the hero id and calls InvalidNow, and CommitData looks
 * the hero up and loads its body texture. The body and the success label then drop in from above
 * while shrinking from triple size. A click anywhere on the popup closes it and resets the id to
 * 0, which CommitData treats as nothing to show.
 */
using UnityEngine;
using LitJson;

public class TavernSummonSuccessPopup : UIAutoCommitBehaviour
{
    private UITexture mBodyRender;

    private UILabel mLblSuccess;

    private int mData;

    public TavernSummonSuccessPopup()
    {
    }

    protected override void Start()
    {
        mBodyRender = UnityHelper.Get<UITexture>(this.transform, "Body");
        mLblSuccess = UnityHelper.GetLabel(this.transform, "Light/summonSuccess");
        UIEventListener.Get(this.gameObject).onClick = Close;
        base.Start();
    }

    protected override void CommitData()
    {
        // An id of 0 means no hero, so nothing is loaded or animated.
        if (mData != 0)
        {
            XmlHero mHero = XmlModel.Get<XmlHero>(mData);
            mBodyRender.mainTexture = AssetManager.Load<Texture>(AssetURI.GetHeroBodyPath(mHero.body_photo_id));
            AnimateBody();
            AnimateLabel();
        }
    }

    void AnimateBody()
    {
        // The body starts 100 units above its layout position at scale 3. It tweens back to the
        // saved position in 0.3 s and down to 0.8 scale in 0.35 s.
        Vector3 v = mBodyRender.transform.localPosition;
        mBodyRender.transform.localPosition = v + new Vector3(0, 100, 0);
        TweenPosition tw = TweenPosition.Begin(mBodyRender.gameObject, 0.3f, v);
        tw.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 0));
        mBodyRender.transform.localScale = new Vector3(3, 3, 1);
        TweenScale ts = TweenScale.Begin(mBodyRender.gameObject, 0.35f, new Vector3(0.8f, 0.8f, 1));
        ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2.5f, 0));
    }

    void AnimateLabel()
    {
        Vector3 v = mLblSuccess.transform.localPosition;
        mLblSuccess.transform.localPosition = v + new Vector3(0, 100, 0);
        TweenPosition tw = TweenPosition.Begin(mLblSuccess.gameObject, 0.45f, v);
        tw.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 0));
        mLblSuccess.transform.localScale = new Vector3(3, 3, 1);
        // The label uses longer times than the body: 0.45 s to move and 0.5 s to shrink to 0.8.
        // When the shrink finishes, a one-shot handler eases it back to scale 1 in 0.1 s.
        var ts = TweenScale.Begin(mLblSuccess.gameObject, 0.5F, new Vector3(0.8f, 0.8f, 1));
        ts.method = UITweener.Method.EaseIn;
        EventDelegate.Add(ts.onFinished,
            delegate ()
            {
                ts = TweenScale.Begin(mLblSuccess.gameObject, 0.1F, Vector3.one);
                ts.method = UITweener.Method.EaseOut;
            }
            , true);
    }

    /// <summary>
    /// Data
    /// </summary>
    int Data
    {
        get { return mData; }
        set
        {
            mData = value;
        }
    }


    void Close(GameObject go)
    {
        mData = 0;
        PopupManager.RemovePopup(this.gameObject);
    }
    public static void Show(int heroId)
    {
        GameObject a = AssetManager.LoadAtModule("TavernSummonSuccessPopup", "Tavern");
        GameObject b = GameObject.Instantiate(a) as GameObject;
        var c = (TavernSummonSuccessPopup)b.GetComponent<TavernSummonSuccessPopup>();
        PopupManager.AddPopup(b, true, true);
        c.mData = heroId;
        c.InvalidNow();
    }
}
