/*
 * Popup for one mine plot, opened through Show from UIMineBuild. SetData takes the slot's
 * FarmlandValue and XmlBuild and looks up the plot's XmlPlaceOutput; CommitData then fills the
 * description rows and sets up the two buttons. Owned plots offer protection and giving up, while
 * other plots offer a fight; for an empty plot the area list is re-requested first and GetFarmInfo
 * acts on that plot's fresh state. A once-per-tick countdown of the hold time switches the left
 * button to fight when it runs out, and closing removes the popup and clears the slot's highlight
 * tween.
 */
using UnityEngine;

public class MineDescPopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// Rows by index: 0 is output, 1 is the countdown or the seize time, and 2 to 5 are holder
    /// name, level, family and protection state.
    /// </summary>
    public UIItemDescLabel[] descs;
    private UIButton mBtnLeft;
    private UILabel mLbLeft;
    private UIButton mBtnRight;

    private UIBuild mBuild;
    private FarmlandValue mData;
    private XmlBuild mBuildXml;
    private XmlPlaceOutput mPlaceXml;

    public MineModel mMineModel;

    /// <summary>
    /// Seconds left on the current hold. It is copied from end_time and counted down by
    /// UpdateFarmTime on its own, separately from the controller's ticking of the model.
    /// </summary>
    private int mHoldTime;
    /// <summary>
    /// Set once the countdown reaches zero; from then on the left button fights even on an owned
    /// plot.
    /// </summary>
    private bool mHoldExpired;

    protected override void Start()
    {
        mMineModel = ModelManager.GetModel<MineModel>();
        mMineModel.AddObserver("GetFarmInfo", GetFarmInfo);

        mBtnLeft = UnityHelper.GetButton(transform, "Buttons/btnLeft");
        mLbLeft = UnityHelper.GetLabel(mBtnLeft.transform, "Label");
        mLbLeft.text = XmlModel.GetLanguage("place_protect");
        EventDelegate.Add(mBtnLeft.onClick, OnClickLeft);


        mBtnRight = UnityHelper.GetButton(transform, "Buttons/btnRight");
        EventDelegate.Add(mBtnRight.onClick, OnClickRight);

        UnityHelper.GetLabel(mBtnRight.transform, "Label").text = XmlModel.GetLanguage("place_giveup");
        UIEventListener.Get(gameObject).onClick = OnClose;

        base.Start();
    }

    protected void OnDestroy()
    {
        if (mMineModel != null)
        {
            mMineModel.RemoveObserver("GetFarmInfo", GetFarmInfo);
        }

        UpdateManager.GetInstance().RemoveTimerHandler(UpdateFarmTime);
    }

    protected override void CommitData()
    {
        // SetData fills all three fields; until it has run, nothing is drawn.
        if (mBuildXml != null && mData != null && mPlaceXml != null)
        {
            // Hourly output is output_quantity * 3600 / seize_time, using integer division. For
            // example, 7200 over 7200 seconds gives 3600/h. Seize times under an hour are scaled
            // up to a full hour.
            descs[0].SetData(XmlModel.GetLanguage("place_output"), "#" + mPlaceXml.output_type + "#  " + (mPlaceXml.output_quantity * 3600 / mPlaceXml.seize_time) + "/h", string.Empty, string.Empty, 26);
            // A positive end_time means the plot is held: the countdown starts and the holder rows
            // are shown. Otherwise row 1 shows the plot's seize time instead.
            if (mData.end_time > 0)
            {
                mHoldTime = mData.end_time;
                // StartUpdateFarmTime draws row 1 immediately, so the countdown is visible before
                // the first tick.
                StartUpdateFarmTime();
                descs[2].SetData(XmlModel.GetLanguage("place_user"), mData.nickname, string.Empty, string.Empty, 26);
                descs[3].SetData(XmlModel.GetLanguage("place_userlevel"), mData.level, 26);
                descs[4].SetData(XmlModel.GetLanguage("place_userfamily"), mData.family_name, string.Empty, string.Empty, 26);
                descs[5].SetData(XmlModel.GetLanguage("place_state"), XmlModel.GetLanguage(mData.protect_time > 0 ? "place_yes" : "place_no"), string.Empty, string.Empty, 26);
            }
            else
            {
                descs[1].SetData(XmlModel.GetLanguage("place_zhanlingcd"), "[ffff00]" + TimeHelper.GetString(mPlaceXml.seize_time) + "[-]", string.Empty, string.Empty, 26);
            }
            // Index 0 marks a slot that is not the player's (UIMineBuild sets it), so the give-up
            // button is hidden and the left button becomes fight.
            if (mBuildXml.index == 0)
            {
                mBtnRight.gameObject.SetActive(false);
                mLbLeft.text = XmlModel.GetLanguage("place_fight");
            }

            // The left button is hidden while the plot is protected, whichever action it carries.
            mBtnLeft.gameObject.SetActive(mData.protect_time <= 0);
        }
    }

    private void OnClickLeft()
    {
        // Index 1 means the player owns this plot, so the left button buys protection, until the
        // hold has run out (then it fights).
        if (mBuildXml.index == 1 && !mHoldExpired)
        {
            if (SettingConfig.isGoldMine)
            {
                // With gold costs enabled, a confirmation quoting 20 comes first. The popup closes
                // on either answer, but the request is sent only on YES.
                Alert.Show(string.Format(XmlModel.GetLanguage("place_buyprotect"), 20), XmlModel.GetLanguage("com_tips"), 3u, null,
                        delegate(uint delait)
                        {
                            if (delait == Alert.YES)
                            {
                                mMineModel.RequestProtectFarm(int.Parse(mData.place_id), mData.area_id, mData.pos);
                            }
                            this.OnClose();
                        });
            }
            else
            {
                mMineModel.RequestProtectFarm(int.Parse(mData.place_id), mData.area_id, mData.pos);
                this.OnClose();
            }
        }
        else
        {
            // For an occupied plot, the player confirms and then fights. For an empty plot, this
            // area is reloaded so GetFarmInfo can act on the plot's current holder.
            if (mData.user_id != 0)
            {
                Alert.Show(XmlModel.GetLanguage("place_shifougongda"), XmlModel.GetLanguage("com_tips"), 3u, null,
                    delegate(uint de)
                    {
                        if (de == Alert.YES)
                        {
                            Fight();
                        }
                    });
            }
            else
            {
                mMineModel.RequestFarmlandList(int.Parse(mData.place_id), mData.area_id);
            }
        }
    }

    private void OnClickRight()
    {
        // After a successful give-up the model re-requests the list, which redraws the map.
        mMineModel.RequestGiveupFarm(int.Parse(mData.place_id), mData.area_id, mData.pos);
        this.OnClose();
    }

    /// <summary>
    /// 发起战斗
    /// </summary>
    private void Fight()
    {
        // The battle request carries the plot's place, area and pos, and the popup closes right
        // after sending it.
        ModelManager.GetModel<BattleModel>().RequestBattleFight("farmlangbattle", mData.place_id, mData.area_id, mData.pos, true);
        this.OnClose();
    }

    /// <summary>
    /// 获取最新信息
    /// </summary>
    /// <param name="data"></param>
    private void GetFarmInfo(object data)
    {
        // Runs on each GetFarmInfo notification while the popup exists. Only the entry matching
        // this plot's place, area and pos is used: an empty plot goes straight to Fight, while an
        // occupied one asks first.
        FarmlandValue[] all = data as FarmlandValue[];
        foreach (FarmlandValue farm in all)
        {
            if (farm.place_id == mData.place_id && farm.area_id == mData.area_id && farm.pos == mData.pos)
            {
                if (farm.user_id == 0)
                {
                    Fight();
                }
                else
                {
                    Alert.Show(XmlModel.GetLanguage("place_shifougongda"), XmlModel.GetLanguage("com_tips"), 3u, null,
                        delegate(uint de)
                        {
                            if (de == Alert.YES)
                            {
                                Fight();
                            }
                        });
                }
                return;
            }
        }
    }

    private void OnClose(GameObject go = null)
    {
        PopupManager.RemovePopup(gameObject, true);
        // Undoes the highlight that Show turned on for the slot.
        mBuild.SetTweenColor(false);
    }

    public void SetData(UIBuild build)
    {
        mBuild = build;
        mData = build.data as FarmlandValue;
        mBuildXml = build.xml;
        // type was written into the plot by MineController.RefreshBuild from the area's resource
        // list.
        mPlaceXml = XmlModel.Get<XmlPlaceOutput>(mData.type);
    }

    private void StartUpdateFarmTime()
    {
        // Row 1 is drawn once now; the handler is then re-registered after removing any earlier
        // one, so only one countdown runs.
        UpdateFarmTime();
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateFarmTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateFarmTime, 1, -1);
    }

    private void UpdateFarmTime()
    {
        // At zero the timer is removed, the hold is marked expired and the buttons switch to
        // fight; row 1 is still redrawn below with the current value.
        if (mHoldTime <= 0)
        {
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateFarmTime);
            mHoldExpired = true;

            descs[1].SetData(XmlModel.GetLanguage("place_shengyucd"), "[ffff00]00:00:00[-]", string.Empty, string.Empty, 26);
            mBtnRight.gameObject.SetActive(false);
            mBtnLeft.gameObject.SetActive(true);
            mLbLeft.text = XmlModel.GetLanguage("place_fight");
        }
        // Green while protected, red otherwise. For example, starting at 3, the rows show 3, then
        // 2, 1 and 0 on later ticks, and the tick that sees 0 ends the countdown.
        descs[1].SetData(XmlModel.GetLanguage("place_shengyucd"), (mData.protect_time > 0 ? "[00ff00]" : "[ff0000]") + TimeHelper.GetString(mHoldTime) + "[-]", string.Empty, string.Empty, 26);
        mHoldTime--;
    }

    /// <summary>
    /// 静态
    /// </summary>
    public static void Show(UIBuild build)
    {
        // SetData runs before InvalidNow so that CommitData finds its fields set.
        GameObject go = Instantiate(AssetManager.LoadAtModule("MineDescPopup", "Mine")) as GameObject;
        PopupManager.AddPopup(go, true, false);
        MineDescPopup script = go.GetComponent<MineDescPopup>();
        script.SetData(build);
        script.InvalidNow();
        build.SetTweenColor(true);
    }
}
