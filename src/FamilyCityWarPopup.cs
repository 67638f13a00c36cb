/*
 * Shows the family city-war popup. It has two tabs and a city list that both tabs share. The
 * declare-war tab shows the defending and attacking families, a token ranking and a countdown. The
 * message tab shows the city's token total and an order list. Tab clicks and city picks only send
 * requests through FamilyModel for its nowCityID. Whatever payload is later passed to Show is
 * stored in mData, and CommitData redraws the page that matches the payload's runtime type. The
 * type field holds the current tab and decides which request a city pick sends. A one-second timer
 * drives the countdown and is removed on every recommit and on close.
 */
using UnityEngine;
using System;

public class FamilyCityWarPopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// Single live popup: Show reuses it while it is set, and Close clears it so the next Show
    /// instantiates a fresh prefab.
    /// </summary>
    private static FamilyCityWarPopup mInstance = null;
    #region Data
    /// <summary>
    /// Last payload given to Show. CommitData renders it only if it is a BattleCityWarInfoListValue
    /// or a BattleCityWarOrderListValue and ignores any other value.
    /// </summary>
    private object mData;
    /// <summary>
    /// Main-tab payload. OnClickGiveToken reads CurOrder from it and UpdateMainTimer decrements its
    /// TimeDown in place, so a main-tab commit must have set it before either runs.
    /// </summary>
    private BattleCityWarInfoListValue mainValue;
    /// <summary>
    /// Message-tab payload, kept for the token total and order list.
    /// </summary>
    private BattleCityWarOrderListValue messageValue;
    #endregion

    #region Model
    private FamilyModel mModel;
    #endregion
	
    #region UI variable
    private GameObject goMain;
    private GameObject goMessage;
    private UILabel mLblTitle;
    private UIButton mBtnClose;
    private UISprite mSprMain;
    private UISprite mSprMessage;
    private UILabel mLblMain;
    private UILabel mLblMessage;
    private UIListContent mListCity;
    private UILabel mLblMainCityName;
    private UILabel mLblMainDfName;
    private UILabel mLblMainAtName;
    private UILabel mLblMainWarTitle;
    private UILabel mLblMainNumTitle;
    private UILabel mLblMainDesc;
    private UILabel mLblMainGiveToken;
    private UILabel mLblMainTimeTitle;
    private UILabel mLblMainTime;
    private UISprite mSprDfIcon1;
    private UISprite mSprDfIcon2;
    private UISprite mSprDfIcon3;
    private UISprite mSprAtIcon1;
    private UISprite mSprAtIcon2;
    private UISprite mSprAtIcon3;
    private UIButton mBtnMainDesc;
    private UIButton mBtnMainGiveToken;
    private UIListContent mListMain;
    private UILabel mLblMessageCityName;
    private UILabel mLblMessageTokenAllTitle;
    private UILabel mLblMessageTokenAll;
    private UIListContent mListMessage;    
    #endregion

    #region Local variable
    /// <summary>
    /// Current tab: 0 before any data, 1 for main, 2 for message. The tab clicks set it as soon as
    /// the request is sent, and CommitData sets it again, so a second click on the open tab sends
    /// no duplicate request.
    /// </summary>
    private int type = 0;
    /// <summary>
    /// City-list entry that is currently highlighted. ChangeCity turns its flag off when another
    /// city is picked, and a list rebuild in CommitData points it at the entry matching nowCityID.
    /// </summary>
    private FamilyBattleCityBaseData nowCityData;
    /// <summary>
    /// False only between a city pick and the next commit. During that window the commit keeps the
    /// existing city list, which ChangeCity has already re-highlighted, instead of rebuilding it.
    /// </summary>
    private bool isNeedRefreshList = true;
    #endregion
	
	#region StartEvent
    /// <summary>
    /// The model is fetched before the Create methods run, and all widgets are bound before
    /// base.Start is called.
    /// </summary>
    protected override void Start()
    {        
        mModel = ModelManager.GetModel<FamilyModel>();
        CreateNormal();
        CreateMain();
        CreateMessage();
        base.Start();
    }
    //create basic UI component
    private void CreateNormal()
    {
        goMain = UnityHelper.GetObject(transform, "Main");
        goMessage = UnityHelper.GetObject(transform, "Message");
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblTitle.text = XmlModel.GetLanguage("family_cityTitle");
        mBtnClose = UnityHelper.GetButton(transform, "Btn_close");
        EventDelegate.Add(mBtnClose.onClick, Close);

        mSprMain =  UnityHelper.GetSprite(transform, "Toggle/Main");
        mSprMessage =  UnityHelper.GetSprite(transform, "Toggle/Message");
        // Tabs are sprites with click listeners rather than buttons. Assigning onClick replaces
        // any earlier handler on those objects.
        UIEventListener.Get(mSprMain.gameObject).onClick = ChangeToMain;
        UIEventListener.Get(mSprMessage.gameObject).onClick = ChangeToMessage;
        mLblMain = UnityHelper.GetLabel(transform, "Toggle/Main/Label");
        mLblMessage = UnityHelper.GetLabel(transform, "Toggle/Message/Label");
        // At startup the main tab gets the first color tag and the message tab the second.
        // CommitData swaps the two tags to mark whichever tab is active.
        mLblMain.text = "[df7513]" +XmlModel.GetLanguage("family_cityDeclareWar")+"[-]";
        mLblMessage.text = "[fcecb6]"+XmlModel.GetLanguage("family_cityWarMessageTitleBtn")+"[-]";

        mListCity = UnityHelper.Get<UIListContent>(transform, "ListCity/List");
        mListCity.ItemRenderer = AssetManager.LoadAtModule("FamilyCityItemRenderer", "Family");
        mListCity.DataProvider = new ListCollection();
        // A click on a city item reaches ChangeCity with the item data wrapped in an object array.
        mListCity.eventHandler = ChangeCity;
        
    }
    //create main UI component
    private void CreateMain()
    {
        mLblMainCityName = UnityHelper.GetLabel(transform, "Main/Name");
        mLblMainDfName = UnityHelper.GetLabel(transform, "Main/DfFamily/Name");
        mLblMainAtName = UnityHelper.GetLabel(transform, "Main/AtFamily/Name");
        mLblMainWarTitle = UnityHelper.GetLabel(transform, "Main/WarTitle");
        mLblMainNumTitle = UnityHelper.GetLabel(transform, "Main/NumTitle");
        mLblMainDesc = UnityHelper.GetLabel(transform, "Main/Btn_desc/Label");
        mLblMainGiveToken = UnityHelper.GetLabel(transform, "Main/Btn_giveToken/Label");
        mLblMainTime = UnityHelper.GetLabel(transform, "Main/Time");
        mLblMainTimeTitle = UnityHelper.GetLabel(transform, "Main/TimeTitle");

        mLblMainWarTitle.text = XmlModel.GetLanguage("family_cityWarMainWarTitle");
        mLblMainNumTitle.text = XmlModel.GetLanguage("family_cityWarMainNumTitle");        
        mLblMainTimeTitle.text = XmlModel.GetLanguage("family_cityWarMainTime");
        mLblMainDesc.text = XmlModel.GetLanguage("family_cityWarMainBtnDesc");
        mLblMainGiveToken.text = XmlModel.GetLanguage("family_cityWarMainGiveToken");

        mSprDfIcon1 = UnityHelper.GetSprite(transform, "Main/DfFamily/Icon/icon1");
        mSprDfIcon2 = UnityHelper.GetSprite(transform, "Main/DfFamily/Icon/icon2");
        mSprDfIcon3 = UnityHelper.GetSprite(transform, "Main/DfFamily/Icon/icon3");
        mSprAtIcon1 = UnityHelper.GetSprite(transform, "Main/AtFamily/Icon/icon1");
        mSprAtIcon2 = UnityHelper.GetSprite(transform, "Main/AtFamily/Icon/icon2");
        mSprAtIcon3 = UnityHelper.GetSprite(transform, "Main/AtFamily/Icon/icon3");

        mBtnMainDesc = UnityHelper.GetButton(transform, "Main/Btn_desc");
        mBtnMainGiveToken = UnityHelper.GetButton(transform, "Main/Btn_giveToken");
        EventDelegate.Add(mBtnMainDesc.onClick, OnClickDesc);
        EventDelegate.Add(mBtnMainGiveToken.onClick, OnClickGiveToken);

        mListMain = UnityHelper.Get<UIListContent>(transform, "Main/ListToken/List");
        // Token ranking rows for the main tab; CommitData refills them on each main-tab commit.
        mListMain.ItemRenderer = AssetManager.LoadAtModule("FamilyCityWarItemRenderer", "Family");
        mListMain.DataProvider = new ListCollection();

    }
    //create message UI component
    private void CreateMessage()
    {
        mLblMessageCityName = UnityHelper.GetLabel(transform, "Message/Name");
        mLblMessageTokenAllTitle = UnityHelper.GetLabel(transform, "Message/TokenAllTitle");
        mLblMessageTokenAll = UnityHelper.GetLabel(transform, "Message/TokenAll");
        mLblMessageTokenAllTitle.text = XmlModel.GetLanguage("family_cityWarMessageAll");

        mListMessage = UnityHelper.Get<UIListContent>(transform, "Message/ListMessage/List");
        mListMessage.ItemRenderer = AssetManager.LoadAtModule("FamilyCityWarMessageItemRenderer", "Family");
        mListMessage.DataProvider = new ListCollection();
    }
    #endregion

    #region ButtonClickEvent
    //change to battleinfo page
    private void ChangeToMain(GameObject go)
    {
        // A click on the tab already open does nothing. Otherwise the request goes out for the
        // current city and type changes at once, before CommitData redraws the page.
        if (type == 1)
        {
            return;
        }
        mModel.RequestOpenCityWarAllFamily(mModel.nowCityID);
        type = 1;
    }


    //change to message page
    private void ChangeToMessage(GameObject go)
    {
        if (type == 2)
        {
            return;
        }
        // Same guard as ChangeToMain, but for the message tab and its own request.
        mModel.RequestOpenSelfCityWar(mModel.nowCityID);
        type = 2;
    }

    //change city
    private void ChangeCity(string str, System.Object data)
    {
        // The clicked item's data is the first element of the object array.
        FamilyBattleCityBaseData cityData = (data as object[])[0] as FamilyBattleCityBaseData;
        // Picking the city already shown does nothing: no request and no highlight change.
        if (cityData.Value.Cityid == mModel.nowCityID)
        {
            return;
        }
        // Tells the next commit to keep the current city list, because the selection is updated
        // locally below.
        isNeedRefreshList = false;
        mModel.nowCityID = cityData.Value.Cityid;
        // Reloads whichever tab is open for the new city. With type 0 no request is sent and only
        // the highlight changes.
        if (type == 1)
        {
            mModel.RequestOpenCityWarAllFamily(mModel.nowCityID);
        }
        else if (type == 2)
        {
            mModel.RequestOpenSelfCityWar(mModel.nowCityID);
        }
        // Moves the highlight: the new entry is switched on and the old one off, each is pushed to
        // the list with UpdateItem, then nowCityData points at the new entry.
        cityData.isSelected = true;
        mListCity.DataProvider.UpdateItem(cityData);
        nowCityData.isSelected = false;
        mListCity.DataProvider.UpdateItem(nowCityData);
        nowCityData = cityData;
    }
    //click desc
    private void OnClickDesc()
    {
        AudioManager.PlayButtonSound();
        // The language text holds line breaks as a backslash followed by n, and Replace turns them
        // into real newlines before display.
        LabelScrollPopup.Show(XmlModel.GetLanguage("family_cityDescGiveToken").Replace("\\n","\n"), string.Empty);
    }

    //click give token
    private void OnClickGiveToken()
    {
        AudioManager.PlayButtonSound();
        // Giving tokens needs CurOrder above 0 and a city flag below 2. For example, CurOrder 3
        // with Cityflag 1 opens the give-token popup with 3. Cityflag 2 instead shows the alert
        // whose key ends in 2, and CurOrder 0 shows the not-enough-tokens alert.
        if (mainValue.CurOrder > 0)
        {
            if (nowCityData.Value.Cityflag < 2)
            {
                FamilyCityGiveTokenPopup.Show(mainValue.CurOrder);
            }
            else
            {
                Alert.Show(XmlModel.GetLanguage("family_cityWarCannotGiveToken" + nowCityData.Value.Cityflag), XmlModel.GetLanguage("family_hint"));
            }
        }
        else
        {
            Alert.Show(XmlModel.GetLanguage("family_cityWarLessToken"), XmlModel.GetLanguage("family_hint"));
        }
    }
    #endregion

    #region UpdateUI
    protected override void CommitData()
    {
        if (mData != null)
        {
            // Stops the countdown before any redraw. Only the main branch adds it back, so the
            // countdown runs only while the main tab is shown.
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateMainTimer);           

            if (mData is BattleCityWarInfoListValue)
            {
                // Main branch: shows the main page, hides the message page, and swaps tab sprites
                // and color tags so the main tab reads as active.
                type = 1;
                goMain.SetActive(true);
                goMessage.SetActive(false);
                mSprMain.spriteName = "toggle2";
                mSprMessage.spriteName = "toggle1";
                mLblMain.text = "[df7513]" +XmlModel.GetLanguage("family_cityDeclareWar")+"[-]";
                mLblMessage.text = "[fcecb6]"+XmlModel.GetLanguage("family_cityWarMessageTitleBtn")+"[-]";
                mainValue = mData as BattleCityWarInfoListValue;
                // The city name comes from the XmlCityGain config row for nowCityID, not from the
                // payload.
                mLblMainCityName.text = XmlModel.Get<XmlCityGain>(mModel.nowCityID).city_name;
                mLblMainDfName.text = mainValue.DfList.Family_name;
                mLblMainAtName.text = mainValue.AkList.Family_name;
                
                // Family_huId is a comma-separated string whose first three parts become sprite
                // names with prefixes 1_, 2_ and 3_. For example, "a,b,c" gives 1_a, 2_b and 3_c.
                // An empty string clears all three defender icons.
                if (mainValue.DfList.Family_huId != string.Empty)
                {
                    string[] huIds = mainValue.DfList.Family_huId.Split(new char[] { ',' });
                    mSprDfIcon1.spriteName = "1_" + huIds[0];
                    mSprDfIcon2.spriteName = "2_" + huIds[1];
                    mSprDfIcon3.spriteName = "3_" + huIds[2];
                }
                else
                {
                    string blank = string.Empty;
                    mSprDfIcon1.spriteName = mSprDfIcon2.spriteName = mSprDfIcon3.spriteName = blank;
                }

                // Same rule for the attackers, except that an empty id also replaces the attacker
                // name with the no-attacker text.
                if (mainValue.AkList.Family_huId != string.Empty)
                {
                    string[] huIds = mainValue.AkList.Family_huId.Split(new char[] { ',' });
                    mSprAtIcon1.spriteName = "1_" + huIds[0];
                    mSprAtIcon2.spriteName = "2_" + huIds[1];
                    mSprAtIcon3.spriteName = "3_" + huIds[2];
                }
                else
                {
                    string blank = string.Empty;
                    mSprAtIcon1.spriteName = mSprAtIcon2.spriteName = mSprAtIcon3.spriteName = blank;
                    mLblMainAtName.text = XmlModel.GetLanguage("family_cityWarMainNotAtFamily");
                }

                // The city list is rebuilt only when the payload has cities and no city pick is
                // pending. The entry matching nowCityID is marked selected and stored in
                // nowCityData.
                if (mainValue.CityInfo != null && mainValue.CityInfo.Length > 0)
                {
                    if (isNeedRefreshList)
                    {
                        mListCity.DataProvider.Clear();
                        for (int i = 0; i < mainValue.CityInfo.Length; i++)
                        {
                            FamilyBattleCityBaseData data = new FamilyBattleCityBaseData();
                            data.Value = mainValue.CityInfo[i];
                            if (mainValue.CityInfo[i].Cityid == mModel.nowCityID)
                            {
                                data.isSelected = true;
                                nowCityData = data;
                            }
                            mListCity.DataProvider.Add(data);
                        }                        
                    }
                }
                // Reset even when the rebuild was skipped, so only the single commit after a city
                // pick keeps the old list.
                isNeedRefreshList = true;

                // The ranking is always cleared and refilled, with a 1-based index per row: the
                // first Flist entry gets index 1.
                mListMain.DataProvider.Clear();
                if (mainValue.Flist != null && mainValue.Flist.Length > 0)
                {
                    for (int i = 0;i< mainValue.Flist.Length;i++)
                    {
                        BattleCityFamilyInfoData data = new BattleCityFamilyInfoData();
                        data.value = mainValue.Flist[i];
                        data.index = i + 1;
                        mListMain.DataProvider.Add(data);
                    }
                }

                // Ticks once right away, then every second. The immediate tick already decrements
                // TimeDown, so a payload with 60 first shows 59.
                UpdateMainTimer();
                UpdateManager.GetInstance().AddTimerHandler(UpdateMainTimer, 1f);
            }
            else if (mData is BattleCityWarOrderListValue)
            {
                // Message branch mirrors the main one: it swaps page visibility, tab sprites and
                // color tags the other way round.
                type = 2;
                goMain.SetActive(false);
                goMessage.SetActive(true);
                mSprMain.spriteName = "toggle1";
                mSprMessage.spriteName = "toggle2";
                mLblMain.text = "[fcecb6]" +XmlModel.GetLanguage("family_cityDeclareWar")+"[-]";
                mLblMessage.text = "[df7513]"+XmlModel.GetLanguage("family_cityWarMessageTitleBtn")+"[-]";
                messageValue = mData as BattleCityWarOrderListValue;
                mLblMessageCityName.text = XmlModel.Get<XmlCityGain>(mModel.nowCityID).city_name;
                // Shows the city's total tokens from the order payload.
                mLblMessageTokenAll.text = messageValue.CurOrder.ToString();

                // Same city-list rebuild rule as the main branch.
                if (messageValue.CityInfo != null && messageValue.CityInfo.Length > 0)
                {
                    if (isNeedRefreshList)
                    {
                        mListCity.DataProvider.Clear();
                        for (int i = 0; i < messageValue.CityInfo.Length; i++)
                        {
                            FamilyBattleCityBaseData data = new FamilyBattleCityBaseData();
                            data.Value = messageValue.CityInfo[i];
                            if (messageValue.CityInfo[i].Cityid == mModel.nowCityID)
                            {
                                data.isSelected = true;
                                nowCityData = data;
                            }
                            mListCity.DataProvider.Add(data);
                        }
                    }
                }
                isNeedRefreshList = true;

                // Order rows are always cleared and refilled, with a 1-based index like the
                // ranking.
                mListMessage.DataProvider.Clear();
                if (messageValue.Flist != null && messageValue.Flist.Length > 0)
                {
                    for (int i = 0; i < messageValue.Flist.Length; i++)
                    {
                        BattleCityWarOrderInfoData data = new BattleCityWarOrderInfoData();
                        data.value = messageValue.Flist[i];
                        data.index = i + 1;
                        mListMessage.DataProvider.Add(data);
                    }
                }
            }
        }
    }
    #endregion
    #region Timer
    /// <summary>
    /// Each call lowers mainValue.TimeDown by one and shows it formatted by TimeHelper. Once it is
    /// at or below 0, the call blanks the label and removes itself from the update manager.
    /// </summary>
    private void UpdateMainTimer()
    {
        if (mainValue.TimeDown <= 0)
        {
            mLblMainTime.text = string.Empty;
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateMainTimer);
        }
        else
        {
            mainValue.TimeDown--;
            mLblMainTime.text = TimeHelper.GetString(mainValue.TimeDown);
        }
    }    
    #endregion

    #region PopupFunc
    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }
    private void Close()
    {
        AudioManager.PlayCloseSound();
        // Closing asks the model to reopen the city-war view for the current city, and stops the
        // countdown so it no longer ticks.
        mModel.RequestOpenCityWar(mModel.nowCityID);
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateMainTimer);
        // Clearing the instance lets the next Show build a new popup.
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }
    /// <summary>
    /// The first call instantiates and opens the popup. Each call then replaces mData and calls
    /// InvalidNow so CommitData renders the new payload.
    /// </summary>
    public static void Show(System.Object val, TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyCityWarPopup", "Family");
            GameObject go = (GameObject)GameObject.Instantiate(prefab);
            mInstance = go.GetComponent<FamilyCityWarPopup>();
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
        type = 0;
    }
    #endregion
}
