/*
 * Renders one row of a family list, which is either a normal family entry or a "more" row. Start
 * finds the child widgets by path and connects the join, cancel and row clicks to eventHandler
 * events. For normal rows, CommitData fills in the family details and the three crest sprites. It
 * sets the join or cancel buttons from the current user's family and application state, and colors
 * the level requirement against the user's level.
 */
using System;
using UnityEngine;

public class UIFamilyItemRenderer : UIItemRenderer
{
    private UIButton mBtnJoin;

    private UIButton mBtnCancel;

    private UILabel mLblRange;

    private UILabel mLblDesc;

    private UILabel mLblName;

    private UILabel mLblLevel;

    private UILabel mLblLeader;

    private UILabel mLblMemberNum;

    private UILabel mLblLimit;

    private UILabel mLblJoin;

    private UILabel mLblCancel;

    private UILabel mLblState;

    private UISprite back;

    private UISprite selected;

    private UISprite icon1;

    private UISprite icon2;

    private UISprite icon3;

    private GameObject normal;

    private GameObject more;

    private UILabel mLblMore;

    protected override void Start()
    {
        this.mBtnJoin = UnityHelper.GetButton(base.transform, "Normal/Btn_Join");
        this.mBtnCancel = UnityHelper.GetButton(base.transform, "Normal/Btn_Cancel");
        this.mLblRange = UnityHelper.GetLabel(base.transform, "Normal/Range");
        this.mLblDesc = UnityHelper.GetLabel(base.transform, "Normal/Desc");
        this.mLblName = UnityHelper.GetLabel(base.transform, "Normal/Middle/name");
        this.mLblLevel = UnityHelper.GetLabel(base.transform, "Normal/Middle/level");
        this.mLblLeader = UnityHelper.GetLabel(base.transform, "Normal/Middle/leader");
        this.mLblMemberNum = UnityHelper.GetLabel(base.transform, "Normal/Middle/memberNum");
        this.mLblLimit = UnityHelper.GetLabel(base.transform, "Normal/Middle/limit");
        this.mLblJoin = UnityHelper.GetLabel(base.transform, "Normal/Btn_Join/Label");
        this.mLblCancel = UnityHelper.GetLabel(base.transform, "Normal/Btn_Cancel/Label");
        this.mLblState = UnityHelper.GetLabel(base.transform, "Normal/State");
        this.back = UnityHelper.GetSprite(base.transform, "Normal/BackGround");
        this.selected = UnityHelper.GetSprite(base.transform, "Normal/Selected");
        this.icon1 = UnityHelper.GetSprite(base.transform, "Normal/Icon/icon1");
        this.icon2 = UnityHelper.GetSprite(base.transform, "Normal/Icon/icon2");
        this.icon3 = UnityHelper.GetSprite(base.transform, "Normal/Icon/icon3");
        this.normal = UnityHelper.GetObject(base.transform, "Normal");
        this.more = UnityHelper.GetObject(base.transform, "More");
        this.mLblMore = UnityHelper.GetLabel(base.transform, "More/Label");
        // These captions are set only once; CommitData changes only the join caption.
        this.mLblMore.text = XmlModel.GetLanguage("family_more");
        this.mLblCancel.text = XmlModel.GetLanguage("family_cancelJoin");
        this.mLblState.text = XmlModel.GetLanguage("family_shenqing");
        EventDelegate.Add(this.mBtnJoin.onClick, new EventDelegate.Callback(this.OnClickJoin));
        EventDelegate.Add(this.mBtnCancel.onClick, new EventDelegate.Callback(this.OnClickCancel));
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
        base.Start();
    }

    private void OnClickJoin()
    {
        AudioManager.PlayButtonSound();
        base.eventHandler.Invoke("joinFamily", this.mData);
    }

    private void OnClickCancel()
    {
        AudioManager.PlayButtonSound();
        base.eventHandler.Invoke("cancelJoinFamily", this.mData);
    }

    /// <summary>
    /// Clicking the row does something only on the "more" row; normal rows act through their
    /// buttons.
    /// </summary>
    private void OnClickItem(GameObject go)
    {
        var bindAPF = mData as AllPerFamilyData;
        if (bindAPF.isMore)
        {
            base.eventHandler.Invoke("getFamilyMore", bindAPF);
        }
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindAPF = mData as AllPerFamilyData;
            // The state label is hidden here and shown again below only when an application is
            // pending.
            this.mLblState.gameObject.SetActive(false);
            if (bindAPF.isMore)
            {
                this.more.SetActive(true);
                this.normal.SetActive(false);
                this.selected.gameObject.SetActive(false);
                // Even-indexed "more" rows clear the background sprite name, while odd ones keep
                // their current sprite name.
                if (bindAPF.index % 2 == 0)
                {
                    this.more.GetComponent<UISprite>().spriteName = string.Empty;
                }
            }
            else
            {
                this.more.SetActive(false);
                this.normal.SetActive(true);
                // An index of -1 hides the rank label and leaves the background untouched. Any
                // other index shows the rank and shows the stripe on odd rows.
                if (bindAPF.index == -1)
                {
                    this.mLblRange.gameObject.SetActive(false);
                }
                else
                {
                    this.mLblRange.gameObject.SetActive(true);
                    if (bindAPF.index % 2 == 0)
                    {
                        this.back.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.back.gameObject.SetActive(true);
                    }
                }
                this.mLblRange.text = bindAPF.index.ToString();
                this.mLblDesc.text = bindAPF.familyValue.Desc;
                this.mLblName.text = bindAPF.familyValue.Name;
                this.mLblLevel.text = bindAPF.familyValue.Level.ToString();
                this.mLblLeader.text = bindAPF.familyValue.Owner_name;
                this.mLblMemberNum.text = bindAPF.familyValue.Cur_player + "/" + bindAPF.familyValue.Max_player;
                // Huid needs at least three comma-separated values, or the indexing below throws.
                // For example, "4,2,7" gives the sprites "1_4", "2_2" and "3_7".
                string[] huid = bindAPF.familyValue.Huid.Split(new char[]
                {
                    ','
                });
                this.icon1.spriteName = "1_" + huid[0];
                this.icon2.spriteName = "2_" + huid[1];
                this.icon3.spriteName = "3_" + huid[2];
                // The join and cancel buttons appear only for a user whose family_id is 0; any
                // other user sees neither button.
                if (GlobalModel.GetUser().family_id == 0)
                {
                    // An empty Have_apply offers Join. Any other value offers Cancel instead and
                    // shows the pending state label.
                    if (bindAPF.familyValue.Have_apply == string.Empty)
                    {
                        this.mBtnJoin.gameObject.SetActive(true);
                        this.mBtnCancel.gameObject.SetActive(false);
                        // Is_check values 1 and 2 differ only in the caption, and 3 disables Join.
                        // Any other value leaves the caption and enabled state as they were
                        // before.
                        switch (bindAPF.familyValue.Is_check)
                        {
                            case 1:
                                this.mLblJoin.text = XmlModel.GetLanguage("family_join");
                                this.mBtnJoin.isEnabled = true;
                                break;
                            case 2:
                                this.mLblJoin.text = XmlModel.GetLanguage("family_join2");
                                this.mBtnJoin.isEnabled = true;
                                break;
                            case 3:
                                this.mLblJoin.text = XmlModel.GetLanguage("family_join3");
                                this.mBtnJoin.isEnabled = false;
                                break;
                        }
                    }
                    else if (bindAPF.familyValue.Have_apply != string.Empty)
                    {
                        this.mBtnJoin.gameObject.SetActive(false);
                        this.mBtnCancel.gameObject.SetActive(true);
                        this.mLblState.gameObject.SetActive(true);
                    }
                }
                else
                {
                    this.mBtnJoin.gameObject.SetActive(false);
                    this.mBtnCancel.gameObject.SetActive(false);
                }
                // The requirement is red when it is above the user's level and green otherwise.
                // For example, Check_lv 30 against level 25 gives "[ff0000]Lv30[-]".
                if (bindAPF.familyValue.Check_lv > GlobalModel.GetUser().level)
                {
                    this.mLblLimit.text = "[ff0000]Lv" + bindAPF.familyValue.Check_lv + "[-]";
                }
                else
                {
                    this.mLblLimit.text = "[00ff00]Lv" + bindAPF.familyValue.Check_lv + "[-]";
                }
            }
        }
    }
}
