/*
 * Shows details of one city: its holder, their family, the days held, defence out of 100, forces,
 * whether it is under attack and by which family, and a countdown. Show keeps one instance in a
 * static field and stores the city data. CommitData fills the value labels and registers
 * UpdateTimer with the update manager, which writes the countdown text from mData.CutDown until it
 * reaches zero. Clicking the popup's root object closes it. Close unregisters the timer before it
 * clears the static field and removes the popup, so the manager no longer holds this popup's
 * handler.
 */
using UnityEngine;

public class FamilyCityMessagePopup : UIAutoCommitBehaviour
{
    private static FamilyCityMessagePopup mInstance = null;
    private BattleCityInfoBaseListValue mData;

    private UILabel mLblCityTitle;
    private UILabel mLblCityLeader;
    private UILabel mLblCityFamily;
    private UILabel mLblCityDay;
    private UILabel mLblCityDf;
    private UILabel mLblCityForce;

    private UILabel mLblCityLeaderTitle;
    private UILabel mLblCityFamilyTitle;
    private UILabel mLblCityDayTitle;
    private UILabel mLblCityDfTitle;
    private UILabel mLblCityForceTitle;

    private UILabel mLblFightTitle;
    private UILabel mLblCityStatus;
    private UILabel mLblCityAk;
    private UILabel mLblCityTime;

    private UILabel mLblCityStatusTitle;
    private UILabel mLblCityAkTitle;
    private UILabel mLblCityTimeTitle;

    protected override void Start()
    {
        CreateDetails();
        base.Start();
    }

    /// <summary>
    /// Finds every label under Message, sets the fixed localized titles and makes a click on the
    /// popup's root close it. The value labels stay empty until CommitData fills them.
    /// </summary>
    private void CreateDetails()
    {
        mLblCityTitle = UnityHelper.GetLabel(transform, "Message/CityTitle");
        mLblCityLeader = UnityHelper.GetLabel(transform, "Message/CityLeader");
        mLblCityFamily = UnityHelper.GetLabel(transform, "Message/CityFamily");
        mLblCityDay = UnityHelper.GetLabel(transform, "Message/CityDay");
        mLblCityDf = UnityHelper.GetLabel(transform, "Message/CityDf");
        mLblCityForce = UnityHelper.GetLabel(transform, "Message/CityForce");

        mLblFightTitle = UnityHelper.GetLabel(transform, "Message/FightTitle");
        mLblCityStatus = UnityHelper.GetLabel(transform, "Message/CityStatus");
        mLblCityAk = UnityHelper.GetLabel(transform, "Message/CityAk");
        mLblCityTime = UnityHelper.GetLabel(transform, "Message/Time");

        mLblCityLeaderTitle = UnityHelper.GetLabel(transform, "Message/CityLeaderTitle");
        mLblCityFamilyTitle = UnityHelper.GetLabel(transform, "Message/CityFamilyTitle");
        mLblCityDayTitle = UnityHelper.GetLabel(transform, "Message/CityDayTitle");
        mLblCityDfTitle = UnityHelper.GetLabel(transform, "Message/CityDfTitle");
        mLblCityForceTitle = UnityHelper.GetLabel(transform, "Message/CityForceTitle");

        mLblCityStatusTitle = UnityHelper.GetLabel(transform, "Message/CityStatusTitle");
        mLblCityAkTitle = UnityHelper.GetLabel(transform, "Message/CityAkTitle");
        mLblCityTimeTitle = UnityHelper.GetLabel(transform, "Message/TimeTitle");
        
        mLblCityTitle.text = XmlModel.GetLanguage("family_cityDetailsTitle");
        mLblFightTitle.text = XmlModel.GetLanguage("family_cityDetailsFightTitle");

        mLblCityLeaderTitle.text = XmlModel.GetLanguage("family_cityDetailsLeader");
        mLblCityFamilyTitle.text = XmlModel.GetLanguage("family_cityDetailsFamily");
        mLblCityDayTitle.text = XmlModel.GetLanguage("family_cityDetailsDay");
        mLblCityDfTitle.text = XmlModel.GetLanguage("family_cityDetailsDf");
        mLblCityForceTitle.text = XmlModel.GetLanguage("family_cityDetailsForce");

        mLblCityStatusTitle.text = XmlModel.GetLanguage("family_cityDetailsStatus");
        mLblCityAkTitle.text = XmlModel.GetLanguage("family_cityDetailsAk");
        mLblCityTimeTitle.text = XmlModel.GetLanguage("family_cityDetailsTime");

        // The listener sits on the whole popup object, so any click that object receives closes
        // the popup.
        UIEventListener.Get(gameObject).onClick = OnClickClose;
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }

    protected override void CommitData()
    {
        // Null data leaves the labels as they were and registers no timer.
        if(mData != null)
        {
            mLblCityLeader.text = mData.OccupationInfo.Nickname;
            mLblCityFamily.text = mData.OccupationInfo.FamilyName;
            mLblCityDay.text = mData.OccupationInfo.Day.ToString();
            // Defence is shown against a fixed 100; for example, Citydf 40 reads "40/100".
            mLblCityDf.text = mData.OccupationInfo.Citydf.ToString() + "/100";
            mLblCityForce.text = mData.OccupationInfo.Armyforces.ToString();
            // An empty attacking-family name means no attack: the status uses the "0" text and the
            // attacker label is blanked. Any other name uses the "1" text and shows that name.
            if (mData.FamilyNameAtt == string.Empty)
            {
                mLblCityStatus.text = XmlModel.GetLanguage("family_cityDetailsStatus0");
                mLblCityAk.text = string.Empty;
            }
            else
            {
                mLblCityStatus.text = XmlModel.GetLanguage("family_cityDetailsStatus1");
                mLblCityAk.text = mData.FamilyNameAtt;
            }
            // Removing the handler first keeps repeated Show calls on an open popup from
            // registering it twice.
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTimer);
            UpdateManager.GetInstance().AddTimerHandler(UpdateTimer, 1, -1);
        }
    }

    /// <summary>
    /// Reads mData.CutDown on every tick; this class never changes that value, so the text changes
    /// only when the value in mData changes.
    /// </summary>
    private void UpdateTimer()
    {
        // At zero or below, the label is cleared and the handler removes itself; a later
        // CommitData registers it again.
        if (mData.CutDown <= 0)
        {
            mLblCityTime.text = string.Empty;
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTimer);
        }
        else
        {
            mLblCityTime.text = TimeHelper.GetString(mData.CutDown);
        }
    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, false, parent);
    }

    private void Close()
    {
        AudioManager.PlayCloseSound();
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTimer);
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    public static void Show(BattleCityInfoBaseListValue val, TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityMessagePopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityMessagePopup>();
            mInstance.Open(parent);
        }
        mInstance.mData = val;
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
