/*
 * Renders one family task config row with its cost and rewards, and asks for confirmation before
 * releasing it. Clicking release opens an Alert showing the cost, and only a YES answer raises
 * "OnClickRelease" with the bound task. CommitData turns the cost and award strings into
 * "#marker#" text and then calls Refresh on the labels' UIAddSpriteAtLabel components.
 */
using System;
using UnityEngine;

public class UIFamilyTaskItemRenderer : UIItemRenderer
{
    private UILabel mLblDesc;

    private UILabel mLblAward;

    private UILabel mLblRelease;

    private UILabel mLblCost;

    private UILabel mLblAwardTitle;

    private UIButton mBtnRelease;

    protected override void Start()
    {
        this.mLblDesc = UnityHelper.GetLabel(base.transform, "Desc");
        this.mLblAward = UnityHelper.GetLabel(base.transform, "Award");
        this.mLblRelease = UnityHelper.GetLabel(base.transform, "Btn_release/Label");
        this.mLblCost = UnityHelper.GetLabel(base.transform, "cost");
        this.mLblAwardTitle = UnityHelper.GetLabel(base.transform, "AwardTitle");
        this.mLblRelease.text = XmlModel.GetLanguage("family_taskReleaseTask");
        this.mLblAwardTitle.text = XmlModel.GetLanguage("family_taskAward");
        this.mBtnRelease = UnityHelper.GetButton(base.transform, "Btn_release");
        EventDelegate.Add(this.mBtnRelease.onClick, new EventDelegate.Callback(this.OnClickRelease));
        base.Start();
    }

    private void OnClickRelease()
    {
        AudioManager.PlayButtonSound();
        XmlFamilyTask xmlFamilyTask = this.mData as XmlFamilyTask;
        // The third '_' part of cost_silver is the amount shown, so "1_0_500" shows 500.
        Alert.Show(string.Format(XmlModel.GetLanguage("family_taskActivateCost"), xmlFamilyTask.cost_silver.Split(new char[]
            {
                '_'
            })[2]), XmlModel.GetLanguage("family_hint"), 3u, null, new CloseEventHandler(this.ActivateTask));
    }

    private void ActivateTask(uint args)
    {
        if (args == Alert.YES)
        {
            base.eventHandler.Invoke("OnClickRelease", this.mData);
        }
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            XmlFamilyTask xmlFamilyTask = this.mData as XmlFamilyTask;
            this.mLblDesc.text = xmlFamilyTask.task_content;
            string[] array = xmlFamilyTask.cost_silver.Split(new char[]
            {
                '_'
            });
            // The first part picks the marker: "1" gives "#D#" and "2" gives "#G#". Any other
            // value keeps the previous cost text.
            if (array[0] == "1")
            {
                this.mLblCost.text = "#D# " + array[2];
            }
            else if (array[0] == "2")
            {
                this.mLblCost.text = "#G# " + array[2];
            }
            // Refresh is called after the text is set, the same way as for the award label below.
            this.mLblCost.GetComponent<UIAddSpriteAtLabel>().Refresh();
            // The release button is disabled while isNowTask is set.
            if (xmlFamilyTask.isNowTask)
            {
                this.mBtnRelease.isEnabled = false;
            }
            else
            {
                this.mBtnRelease.isEnabled = true;
            }
            // award_content holds comma-separated marker|amount entries. For example, "G|100,D|5"
            // becomes "#G# 100  #D# 5  ".
            string[] array2 = xmlFamilyTask.award_content.Split(new char[]
            {
                ','
            });
            string text = string.Empty;
            for (int i = 0; i < array2.Length; i++)
            {
                string[] array3 = array2[i].Split(new char[]
                {
                    '|'
                });
                text = string.Concat(new string[]
                {
                    text,
                    "#",
                    array3[0],
                    "# ",
                    array3[1],
                    "  "
                });
            }
            this.mLblAward.text = text;
            this.mLblAward.GetComponent<UIAddSpriteAtLabel>().Refresh();
        }
    }
}
