/*
 * Lets the user choose how many tokens to give to the city selected in the family model, up to a
 * maximum passed to Show. The amount lives in coinNum and is kept in step with a slider. Dragging
 * sets it from the slider fraction, while the add and subtract buttons step it by one, nudge the
 * slider by one step and raise isClickBtn so the slider's change callback does not recompute it.
 * Confirm sends the truncated amount for mModel.nowCityID and closes, and an amount of zero shows
 * an alert instead. A single instance is kept in a static field that Close clears.
 */
using UnityEngine;

public class FamilyCityGiveTokenPopup : UIAutoCommitBehaviour
{
    private static FamilyCityGiveTokenPopup mInstance = null;
    private FamilyModel mModel;
    private UILabel mLblTitle = null;
    private UILabel mLblNumTitle = null;
    private UILabel mLblNum = null;
    private UILabel mLblOK = null;
    private UILabel mLblCancel = null;
    private UIButton mBtnSub;
    private UIButton mBtnAdd;
    private UIButton mBtnOK;
    private UIButton mBtnCancel;
    private UISlider mSlider;
    /// <summary>
    /// The upper bound, replaced by Show before each refresh; it is also the slider's scale.
    /// </summary>
    private int maxNum;
    /// <summary>
    /// Kept as a float because slider drags give fractional amounts; every display and request
    /// truncates it with an int cast.
    /// </summary>
    private float coinNum;
    /// <summary>
    /// Set by a button just before it moves the slider, and consumed by the next slider change.
    /// </summary>
    private bool isClickBtn = false;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<FamilyModel>();

        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblNumTitle = UnityHelper.GetLabel(transform, "NumTitle");
        mLblNum = UnityHelper.GetLabel(transform, "Num");
        mLblOK = UnityHelper.GetLabel(transform, "Btn_give/Label");
        mLblCancel = UnityHelper.GetLabel(transform, "Btn_cancel/Label");

        mLblTitle.text = XmlModel.GetLanguage("family_cityWarMainGiveToken");
        mLblNumTitle.text = XmlModel.GetLanguage("family_cityWarMainGiveTokenTitle");
        mLblOK.text = XmlModel.GetLanguage("com_confirm");
        mLblCancel.text = XmlModel.GetLanguage("com_cancel");

        mBtnSub = UnityHelper.GetButton(transform, "Btn_sub");
        mBtnAdd = UnityHelper.GetButton(transform, "Btn_add");
        mBtnOK = UnityHelper.GetButton(transform, "Btn_give");
        mBtnCancel = UnityHelper.GetButton(transform, "Btn_cancel");
        EventDelegate.Add(mBtnSub.onClick, new EventDelegate.Callback(OnClickSub));
        EventDelegate.Add(mBtnAdd.onClick, new EventDelegate.Callback(OnClickAdd));
        EventDelegate.Add(mBtnOK.onClick, new EventDelegate.Callback(OnClickOK));
        EventDelegate.Add(mBtnCancel.onClick, new EventDelegate.Callback(OnClickCancel));

        mSlider = UnityHelper.Get<UISlider>(transform, "ProgressBar");
        EventDelegate.Add(mSlider.onChange, new EventDelegate.Callback(OnChangeSlider));

        base.Start();
    }

    private void OnChangeSlider()
    {
        // Skipping the recompute after a button step avoids float error. With maxNum 3 and coinNum
        // 1, Add gives 2 and a slider value near 0.6667, and 0.6667 * 3 would truncate to 1, not
        // 2.
        if (isClickBtn)
        {
            isClickBtn = false;
        }
        else
        {
            // For example, a drag to 0.5 with maxNum 7 gives 3.5, which is shown as 3/7.
            coinNum = mSlider.value * maxNum;
        }
        mLblNum.text = ((int)coinNum).ToString() + "/" + maxNum.ToString();
    }

    private void OnClickSub()
    {
        AudioManager.PlayButtonSound();
        if (coinNum <= 0)
            return;
        isClickBtn = true;
        coinNum--;
        mSlider.value -= 1f / maxNum;
        mLblNum.text = ((int)coinNum).ToString() + "/" + maxNum.ToString();
    }

    private void OnClickAdd()
    {
        AudioManager.PlayButtonSound();
        if (coinNum >= maxNum)
            return;
        isClickBtn = true;
        coinNum++;
        mSlider.value += 1f / maxNum;
        mLblNum.text = ((int)coinNum).ToString() + "/" + maxNum.ToString();
    }

    private void OnClickOK()
    {
        AudioManager.PlayButtonSound();
        // Because of the cast, any amount below one counts as zero and brings up the alert.
        if ((int)coinNum > 0)
        {
            mModel.RequestGiveToken(mModel.nowCityID, (int)coinNum);
            Close();
        }
        else
        {
            Alert.Show(XmlModel.GetLanguage("family_cityWarMainTokenCantNull"), string.Empty, Alert.YES);
        }
    }

    private void OnClickCancel()
    {
        AudioManager.PlayButtonSound();
        Close();
    }

    protected override void CommitData()
    {
        // The display starts at an amount of one; coinNum itself is set only by the slider
        // callback or the buttons.
        mLblNum.text = "1/" + maxNum.ToString();
        mSlider.value = 1f / maxNum;
    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    private void Close()
    {
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    public static void Show(int num,TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityGiveTokenPopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityGiveTokenPopup>();
            mInstance.Open(parent);
        }
        // maxNum is replaced on every Show, even on an open popup, before the refresh.
        mInstance.maxNum = num;
        mInstance.InvalidNow();
    }

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }

    protected void OnDestroy()
    {

    }
}
