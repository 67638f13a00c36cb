/*
 * Builds the team-battle UI: a result popup showing which side won along with both sides' emblems,
 * and a report list popup whose rows open a replay. Both popups are created by static Show methods
 * that instantiate a prefab from the TeamBattle module, add it to PopupManager and then hand over
 * data. Data setters only store values, and CommitData later writes them into widgets looked up in
 * Start. A row click in UITeamReportItemRenderer sends its battleKey to TeamReportPopup, which
 * calls BattleController.ShowReport.
 */
using System;
using UnityEngine;

public class TeamBattleController: BattleController
{
    protected override void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
}

/// <summary>
/// 跨服战士结果界面
/// </summary>
public class TeamBattleResultPopup: UIAutoCommitBehaviour
{
    public EventHandler eventHandler;

    private BattleShaker mShaker;
    private UIFamilyEM mAkEm;
    private UIFamilyEM mDfEm;
    private GameObject mAkVictory;
    private GameObject mDfVictory;
    private UIButton mBtnConfirm;

    /// <summary>
    /// Copied from info.win: 1 activates the attacker victory banner, 2 the defender banner, and
    /// any other value neither.
    /// </summary>
    private int mResult;

    private string mAkEmId;
    private string mAkName;
    private string mDfEmId;
    private string mDfName;

    protected override void Start()
    {
        mShaker = UnityHelper.Get<BattleShaker>(this.transform,"FamilyEM");
        mAkEm = UnityHelper.Get<UIFamilyEM>(this.transform, "FamilyEM/AkFamilyEM");
        mDfEm = UnityHelper.Get<UIFamilyEM>(this.transform, "FamilyEM/DfFamilyEM");
        mAkVictory = UnityHelper.GetObject(this.transform, "background/akVictory");
        mDfVictory = UnityHelper.GetObject(this.transform, "background/dfVictory");
        mBtnConfirm = UnityHelper.GetButton(this.transform, "btnConfirm");
        UnityHelper.GetLabel(mBtnConfirm.transform, "Label").text = XmlModel.GetLanguage("com_confirm");

        // 事件
        EventDelegate.Add(mBtnConfirm.onClick, () =>
        {
            this.Close(1);
        });

        base.Start();
    }

    protected override void CommitData()
    {
        if (mResult == 1)
        {
            mAkVictory.SetActive(true);
        }
        else if (mResult == 2)
        {
            mDfVictory.SetActive(true);
        }

        mAkEm.SetData(mAkEmId, mAkName);
        mDfEm.SetData(mDfEmId, mDfName);
    }

    public void Shake()
    {
        mShaker.Shake(0.2f, BattleShaker.Type.Horizontal);
    }

    /// <summary>
    /// Show calls this immediately after instantiating, before Start has looked up the widgets.
    /// That is why the values are kept in fields and applied later in CommitData.
    /// </summary>
    public void SetData(TeamInfoValue info)
    {
        mResult = info.win;

        mAkEmId = info.akFamilyHuId;
        mAkName = info.akUnionName;
        mDfEmId = info.dfFamilyHuId;
        mDfName = info.dfUnionName;

        this.InvalidNow();
    }
		
    /// <summary>
    /// The handler runs before the popup is removed; the confirm button passes 1.
    /// </summary>
    private void Close(int type)
    {
        if (this.eventHandler != null)
        {
            this.eventHandler(type);
        }
        PopupManager.RemovePopup(this.gameObject, true);
    }

    public static void Show(TeamInfoValue info, EventHandler eventHandler = null, Transform parent = null)
    {
        GameObject prefab = AssetManager.LoadAtModule("TeamBattleResultPopup", "TeamBattle");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        // eventHandler is read only in Close, so assigning it after SetData still takes effect.
        PopupManager.AddPopup(go, true, false, parent);
        
        TeamBattleResultPopup popup = go.GetComponent<TeamBattleResultPopup>();
        popup.SetData(info);
        popup.eventHandler = eventHandler;
    }
}

/// <summary>
/// 战报回放界面
/// </summary>
public class TeamReportPopup: UIAutoCommitBehaviour
{
    public VoidEventHandler closeHandler;

    private UIListContent mList;
    private ListCollection mListCollection;
    private UILabel mLblTitle;
    
    protected override void Start()
    {
        this.mList = UnityHelper.Get<UIListContent>(this.transform, "ScrollView/ListContent");
        this.mList.ItemRenderer = AssetManager.LoadAtModule("TeamReportItemRender","TeamBattle");
        this.mList.eventHandler = OnClickReport;

        var btnClose = UnityHelper.GetButton(this.transform, "background/btnClose");
        EventDelegate.Add(btnClose.onClick, () =>
        {
			if (closeHandler != null)
			{
				closeHandler();
			}
            PopupManager.RemovePopup(this.gameObject, true);
        });

        this.mLblTitle = UnityHelper.GetLabel(this.transform, "Title/Label");
        this.mLblTitle.text = XmlModel.GetLanguage("family_tianxiaReport");

        base.Start();
    }

    public void SetData(BattleRoundInfoValue[] data)
    {
        // A null array leaves mListCollection unchanged, so CommitData assigns null or the earlier
        // collection to the list.
        if (data != null)
        {
            mListCollection = new ListCollection();
            foreach (var row in data)
            {
                mListCollection.Add(row);
            }
        }
    }
			
    protected override void CommitData()
    {
        this.mList.DataProvider = this.mListCollection;
    }
		
    /// <summary>
    /// "Click" events from the row renderer carry the row's battleKey, which is passed to
    /// ShowReport with false as the second argument.
    /// </summary>
    private void OnClickReport(string type, object data)
    {
        if (type == "Click")
        {
            BattleController.ShowReport(data.ToString(), false);
        }
    }

    // 显示战报
    // rounds - 战斗胜负信息
    public static void Show(BattleRoundInfoValue[] rounds, VoidEventHandler closeHandler = null)
    {
        GameObject prefab = AssetManager.LoadAtModule("TeamReportPopup","TeamBattle");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go, true, true, null);

        TeamReportPopup popup = go.GetComponent<TeamReportPopup>();
        popup.closeHandler = closeHandler;
        popup.SetData(rounds);

        // This SetData does not invalidate, unlike TeamBattleResultPopup.SetData, so Show calls
        // InvalidNow itself.
        popup.InvalidNow();
    }
}

/// <summary>
/// 显示势力徽记
/// </summary>
public class UIFamilyEM: MonoBehaviour
{
    protected UISprite mEm1;
    protected UISprite mEm2;
    protected UISprite mEm3;
    protected UILabel mLbName;
    private bool mIsInitialize = false;

    protected void Start()
    {
        // The flag lets SetData, which can run before Start, and Start share a single Initialize
        // call.
        if (mIsInitialize == false)
        {
            this.Initialize();
        }
    }

    protected virtual void Initialize()
    {
        mEm1 = UnityHelper.GetSprite(this.transform, "Em1");
        mEm2 = UnityHelper.GetSprite(this.transform, "Em2");
        mEm3 = UnityHelper.GetSprite(this.transform, "Em3");
        mLbName = UnityHelper.GetLabel(this.transform, "Label");
        mIsInitialize = true;
    }

    public virtual void SetData(string huId, string familyName = "")
    {
        if (mIsInitialize == false)
        {
            this.Initialize();
        }
        // huId has the form "a,b,c", and its parts map to the sprites in reverse order; for
        // example, "4,7,9" gives Em1 "3_9", Em2 "2_7" and Em3 "1_4". A non-empty id without
        // exactly three parts leaves the sprites unchanged, while null or empty clears all three.
        if (huId != null && huId != string.Empty)
        {
            var sp = huId.Split(',');
            if (sp.Length == 3)
            {
                mEm1.spriteName = 3 + "_" + sp[2];
                mEm2.spriteName = 2 + "_" + sp[1];
                mEm3.spriteName = 1 + "_" + sp[0];
            }
        }
        else
        {
            mEm1.spriteName = string.Empty;
            mEm2.spriteName = string.Empty;
            mEm3.spriteName = string.Empty;
        }

        // mLbName is null when the prefab has no "Label" child, and then the name is not shown.
        if (mLbName != null)
        {
            mLbName.text = familyName;
        }
    }
}

/// <summary>
/// 跨服战报放界面 - 战报封面，依次显示两个家族的势力徽记
/// </summary>
public class UIFightReportLabel : MonoBehaviour
{
    public UIFamilyEM em1;
    public UIFamilyEM em2;
    private UILabel mLblWin;

    public EventHandler eventHandler;
    private string mBattleKey;

    protected void Start()
    {
        this.mLblWin = UnityHelper.GetLabel(this.transform, "Label");
        this.mLblWin.text = XmlModel.GetLanguage("battle_zhanshengle");

        // A click anywhere on the object passes mBattleKey to eventHandler, or does nothing when
        // no handler is set.
        UIEventListener.Get(this.gameObject).onClick = this.OnClickLabel;
    }


    public void SetData(string huid1, string name1, string huid2, string name2, string battlekey)
    {
        this.em1.SetData(huid1, name1);
        this.em2.SetData(huid2, name2);
        this.mBattleKey = battlekey;
    }

    void OnClickLabel(GameObject go)
    {
        if (this.eventHandler != null)
        {
            this.eventHandler(this.mBattleKey);
        }
    }
}
public class UILineReportLabel : MonoBehaviour
{
    public UIFamilyEM em;

    /// <summary>
    /// 分多人数据的展示
    /// </summary>
    public void SetData(string huid, string info)
    {
        // info is shown as the emblem's name label.
        this.em.SetData(huid, info);
    }

}

public class UITeamReportItemRenderer : UIItemRenderer
{
    private UILabel mLbAkName;
    private UILabel mLbDfName;
    private GameObject mAkFlag;
    private GameObject mDfFlag;
    
    protected override void Start()
    {
        mLbAkName = UnityHelper.GetLabel(this.transform, "lbAkName");
        mLbDfName = UnityHelper.GetLabel(this.transform, "lbDfName");
        mAkFlag = UnityHelper.GetObject(this.transform, "akFlag");
        mDfFlag = UnityHelper.GetObject(this.transform, "dfFlag");

        UIEventListener.Get(this.gameObject).onClick = this.OnClickItem;
        base.Start();
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            BattleRoundInfoValue data = this.mData as BattleRoundInfoValue;
            // userinfo[0] and userinfo[1] are shown as the attacker and defender names. A winSide
            // of 1 or 2 shows the matching flag, and any other value hides both.
            mLbAkName.text = data.userinfo[0].nickName;
            mLbDfName.text = data.userinfo[1].nickName;

            mAkFlag.SetActive(data.winSide == 1);
            mDfFlag.SetActive(data.winSide == 2);
        }
    }

    private void OnClickItem(GameObject go)
    {
        if (this.eventHandler != null)
        {
            // Sends the row's battleKey with the event type "Click", which
            // TeamReportPopup.OnClickReport turns into a replay.
            this.eventHandler("Click", (this.mData as BattleRoundInfoValue).battleKey);
        }
    }
}
