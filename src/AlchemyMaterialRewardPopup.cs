/*
 * Shows a short-lived popup listing one reward item. Show builds the popup, stores the data string
 * and the make flag, invalidates it and starts the Open animation. CommitData adds the string to
 * the horizontal list and sizes the background for the chosen mode. Open chains two tweens, and
 * the popup removes itself when the second one ends.
 */
using UnityEngine;

public class AlchemyMaterialRewardPopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// Start gives this list an empty ListCollection. CommitData then adds one entry to it.
    /// </summary>
    protected UIListLayoutHorizontal mList;
    protected UILabel mLbTitle;

    private UISprite mSprBack;
    private UILabel mLblDesc;

    protected string mData;
    /// <summary>
    /// Set by Show before CommitData runs. It decides whether the description line is shown.
    /// </summary>
    private bool isMake;

    protected override void Start()
    {
        mList = UnityHelper.Get<UIListLayoutHorizontal>(transform, "ScrollView/ListContent");
        mList.ItemRenderer = AssetManager.LoadAtModule("AlchemyMaterialRewardItemRenderer", "Alchemy");
        mList.DataProvider = new ListCollection();
        mLbTitle = UnityHelper.GetLabel(transform, "Background/Label");
        mLbTitle.text = XmlModel.GetLanguage("alchemy_alchemyGetAwardTitle");
        mSprBack = UnityHelper.GetSprite(transform, "Background");
        mLblDesc = UnityHelper.GetLabel(transform, "Desc");
        base.Start();
    }
    /// <summary>
    /// In make mode the background is 520x233 and the description is hidden. Otherwise the
    /// background is 50 units taller (520x283) so the localized description line fits.
    /// </summary>
    protected override void CommitData()
    {
        if (mData != string.Empty)
        {
            // Each commit adds the string as one more list item.
            mList.DataProvider.Add(mData);
            if (isMake)
            {
                mSprBack.SetDimensions(520, 233);
                mLblDesc.gameObject.SetActive(false);
            }
            else
            {
                mSprBack.SetDimensions(520, 283);
                mLblDesc.gameObject.SetActive(true);
                mLblDesc.text = XmlModel.GetLanguage("alchemy_robSucess");
            }
        }
    }


    public string Data
    {
        get { return mData; }
        set { mData = value; }
    }

    /// <summary>
    /// The popup slides from y=-100 to 0 and fades in over 0.2 s. It then holds for 2.5 s, slides
    /// to y=100 and fades out over 0.3 s, which is about 3 s in all.
    /// </summary>
    public void Open()
    {
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
        tween.method = UITweener.Method.EaseOut;
        tween.from = new Vector3(0f, -100f);
        TweenAlpha.Begin(gameObject, 0.2f, 1f).from = 0f;
        // Both handlers are added with the oneShot flag set to true, so each one fires a single
        // time.
        EventDelegate.Add(tween.onFinished, delegate()
            {
                // Forces the panel fully opaque once the fade-in ends, before the delayed fade-out
                // starts.
                GetComponent<UIPanel>().alpha = 1f;
                tween = TweenPosition.Begin(gameObject, 0.3f, new Vector3(0f, 100f));
                tween.delay = 2.5f;
                tween.method = UITweener.Method.EaseIn;
                TweenAlpha.Begin(gameObject, 0.3f, 0f).delay = 2.5f;
                EventDelegate.Add(tween.onFinished, delegate()
                {
                    // Removal waits for the outgoing move tween, which has the same delay and
                    // duration as the fade.
                    PopupManager.RemovePopup(gameObject, true);
                }, true);
            }, true);
    }

    public static void Show(string data, string title = "",bool isMake = true)
    {
        GameObject asset = AssetManager.LoadAtModule("AlchemyMaterialRewardPopup", "Alchemy");
        GameObject popup = GameObject.Instantiate(asset) as GameObject;
        PopupManager.AddPopup(popup, true, false, null);
        AlchemyMaterialRewardPopup controller = popup.GetComponent<AlchemyMaterialRewardPopup>();
        // isMake and Data are both set before InvalidNow, so CommitData sees the chosen mode and
        // the string together.
        popup.GetComponent<AlchemyMaterialRewardPopup>().isMake = isMake;
        controller.Data = data;
        controller.InvalidNow();
        controller.Open();
    }
}
