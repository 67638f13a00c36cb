/*
 * Asks the user whether to switch between two wars from a report, with the button texts and the
 * raised event picked by warStatus. Data arrives through SetData, which stores the description and
 * status and calls CommitData at once. CommitData runs Start first if it has not run yet, so the
 * labels exist even when SetData is called straight after creation. The change button raises an
 * event on eventHandler for status 0 or 1 and then closes.
 */
using UnityEngine;

public class FamilyCityReportChangePopup : UIAutoCommitBehaviour
{
    private static FamilyCityReportChangePopup mInstance = null;
    public TypeEventHandler eventHandler;

    private UILabel mLblDesc;
    private UILabel mLblBack;
    private UILabel mLblChange;

    private UIButton mBtnBack;
    private UIButton mBtnChange;

    private string strDesc;
    private int warStatus;

    protected override void Start()
    {
        mLblDesc = UnityHelper.GetLabel(transform, "MiddleBack/Label");
        mLblBack = UnityHelper.GetLabel(transform, "Btn_back/Label");
        mLblChange = UnityHelper.GetLabel(transform, "Btn_change/Label");

        mBtnBack = UnityHelper.GetButton(transform, "Btn_back");
        mBtnChange = UnityHelper.GetButton(transform, "Btn_change");
        EventDelegate.Add(mBtnBack.onClick, new EventDelegate.Callback(OnClickClose));
        EventDelegate.Add(mBtnChange.onClick, new EventDelegate.Callback(OnClickChange));

        base.Start();
    }

    private void OnClickClose()
    {
        AudioManager.PlayCloseSound();
        Close();
    }

    private void OnClickChange()
    {
        if (warStatus == 0)
        {
            // eventHandler must be set for status 0 or 1, since invoking a null delegate throws.
            eventHandler.Invoke("changeWar", null);
        }
        else if (warStatus == 1)
        {
            eventHandler.Invoke("backToCityWar", null);
        }
        // Any other status raises no event but still closes.
        Close();
    }

    protected override void CommitData()
    {
        if (!mIsStart)
        {
            Start();
        }
        mLblDesc.text = strDesc;
        // The status is appended to the key; for example, status 1 reads
        // "family_cityReportBackToAnotherWar1".
        mLblBack.text = XmlModel.GetLanguage("family_cityReportBackToAnotherWar" + warStatus.ToString());
        mLblChange.text = XmlModel.GetLanguage("family_cityReportGotoAnotherWar" + warStatus.ToString());
    }

    public void SetData(string desc,int status)
    {
        strDesc = desc;
        warStatus = status;
        CommitData();
    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    private void Close()
    {
        // Dropping the handler means the closed popup no longer holds a reference to the
        // subscriber.
        eventHandler = null;
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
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
