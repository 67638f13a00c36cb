/*
 * Renders one task row. Start resolves the row's labels, buttons, check mark and progress bar, and
 * CommitData fills them from the row's TaskListValue and the matching XmlMission config. OnClickGo
 * either asks the owner to claim the reward or jumps to the module the mission points to. Both
 * buttons share OnClickGo, and the isGetReward flag set in CommitData decides which path a click
 * takes. The row talks to its list only through the eventHandler events "DeleteNull",
 * "RequstGetReward" and "CloseView".
 */
using System;
using UnityEngine;
using LitJson;

public class UITaskItemRenderer : UIItemRenderer
{
    private UISprite mHeadIcon;
    private UILabel mLblName;
    private UILabel mLblDesc;
    private UILabel mLblReward;
    private UILabel mLblRewardNum;
    private UILabel mLblJinDu;
    private UIButton mBtnGo;
    private UIButton mBtnFinish;
    private UILabel mLblGo;
    private TaskListValue data;
    private CityModel mModel;
    /// <summary>
    /// Set to true for the Receive and Submit statuses and to false for Enable; any other status
    /// leaves the previous value.
    /// </summary>
    private bool isGetReward;//正常奖励，否则为提交奖励
    private UISprite mTrue;
    private UIProgressBar mRewardBar;
    private UILabel mLblDescShow;
    protected override void Start()
    {
        mModel = ModelManager.GetModel<CityModel>();
        mHeadIcon = UnityHelper.GetSprite(this.transform, "icon/IconBg");
        mLblName = UnityHelper.GetLabel(this.transform, "showDesc/name");
        mLblDesc = UnityHelper.GetLabel(this.transform, "showDesc/decs");
        mLblReward = UnityHelper.GetLabel(this.transform, "showDesc/reward");
        mLblRewardNum = UnityHelper.GetLabel(this.transform, "showDesc/rewardNum");
        mLblJinDu = UnityHelper.GetLabel(this.transform, "jindu");
        mBtnGo = UnityHelper.GetButton(this.transform, "Go");
        mBtnFinish = UnityHelper.GetButton(this.transform, "Finish");
        UnityHelper.GetLabel(mBtnFinish, "Label").text = XmlModel.GetLanguage("task_finish");
        EventDelegate.Add(mBtnGo.onClick, OnClickGo);
        // The finish button reuses OnClickGo and relies on isGetReward to claim instead of
        // navigate.
        EventDelegate.Add(mBtnFinish.onClick, OnClickGo);
        mLblGo = UnityHelper.GetLabel(mBtnGo, "Label");
        mTrue = UnityHelper.GetSprite(transform, "chek/true");
        mLblDescShow = UnityHelper.GetLabel(this.transform, "showDesc/decsShow");
        mLblDescShow.text = XmlModel.GetLanguage("task_decs");
        // Gives data a value before the first commit; CommitData replaces it with the row's item.
        data = new TaskListValue();
        mRewardBar = UnityHelper.Get<UIProgressBar>(transform, "ProgressBar/ProgressBar");
        base.Start();
    }


    protected override void CommitData()
    {
        if (mData != null)
        {
            data = mData as TaskListValue;
            XmlMission mission = XmlModel.Get<XmlMission>(data.task_id);
            if (mission != null)
            {
                mHeadIcon.spriteName = mission.mission_icon;
                mLblName.text = mission.mission_name;
                mLblDesc.text = mission.description;
                mLblReward.text = XmlModel.GetLanguage("task_reward");
                // drop_1 lists rewards separated by '|'. Each is a comma-separated record whose
                // first field is the equipment id and whose third field is the count. For example,
                // "7,1,5" adds " #face_name# 5 " using equipment 7's face name. Records whose id
                // has no XmlEquip are skipped.
                string[] dropTaskString = mission.drop_1.Split('|');
                string strReward = string.Empty;
                for (int i = 0; i < dropTaskString.Length; i++)
                {
                    string[] str = dropTaskString[i].Split(',');
                    XmlEquip equip = XmlModel.Get<XmlEquip>(int.Parse(str[0]));
                    if (equip != null)
                    {
                        strReward += " #" + equip.face_name + "# "
                             + str[2] + " ";
                    }
                }
                mLblRewardNum.text = strReward;
                // The label's UIAddSpriteAtLabel is refreshed after its text is replaced.
                mLblRewardNum.GetComponent<UIAddSpriteAtLabel>().Refresh();
            }
            else
            {
                // With no mission config the row asks its owner to delete it, but the status and
                // progress below are still applied.
                if (eventHandler != null)
                {
                    eventHandler("DeleteNull", this.data);
                }
            }
            switch (data.task_status)
            {
                // Enable: the go button reads "task_go", the check mark is hidden and progress is
                // shown.
                case (int)TaskStatus.Enable:
                    this.isGetReward = false;
                    mTrue.gameObject.SetActive(false);
                    mLblGo.text = XmlModel.GetLanguage("task_go");
                    mBtnFinish.gameObject.SetActive(false);
                    mBtnGo.gameObject.SetActive(true);

                    mRewardBar.gameObject.SetActive(true);
                    mLblJinDu.gameObject.SetActive(true);
                    break;
                // Receive: only the finish button and the check mark show, and progress is hidden.
                case (int)TaskStatus.Receive:
                    this.isGetReward = true;
                    mTrue.gameObject.SetActive(true);
                    mBtnGo.gameObject.SetActive(false);
                    mBtnFinish.gameObject.SetActive(true);

                    mRewardBar.gameObject.SetActive(false);
                    mLblJinDu.gameObject.SetActive(false);
                    break;
                // Submit: the go button is relabelled "task_get", and progress stays visible.
                case (int)TaskStatus.Submit:
                    this.isGetReward = true;
                    mTrue.gameObject.SetActive(true);
                    mLblGo.text = XmlModel.GetLanguage("task_get");
                    mBtnFinish.gameObject.SetActive(false);
                    mBtnGo.gameObject.SetActive(true);

                    mRewardBar.gameObject.SetActive(true);
                    mLblJinDu.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            // For cur_num 3 and max_num 5 the label reads "3/5" and the bar is set to 0.6. The
            // float casts avoid integer division, which would give 0.
            mLblJinDu.text = data.cur_num + "/" + data.max_num;
            mRewardBar.value =(float)data.cur_num/(float)data.max_num ;
        }
    }

    private void OnClickGo()
    {
        if (this.data != null)
        {
            // A claim sends the renderer itself, not its data, with the event.
            if (isGetReward)
            {
                if (eventHandler != null)
                {
                    eventHandler("RequstGetReward", this);
                }
                return;
            }
            XmlMission mission = XmlModel.Get<XmlMission>(this.data.task_id);
            XmlMissionInterface missionInterface = XmlModel.Get<XmlMissionInterface>(mission.jump);
            if (missionInterface == null)
            {
                return;
            }
            // open_point has the form kind_level. Kind "1" compares the player level and kind "2"
            // the town level from CityModel; for example, "2_5" passes once townLevel is at least
            // 5. Any other kind falls through to the locked alert.
            string[] openLevel = missionInterface.open_point.Split('_');
            if (openLevel[0] == "1" && GlobalModel.GetUser().level >= int.Parse(openLevel[1])
                || openLevel[0] == "2" && mModel.townLevel >= int.Parse(openLevel[1]))
            {
                if (eventHandler != null)
                {
                    eventHandler("CloseView", null);
                }
                if (missionInterface != null)
                {
                    // Outside the "Expedition" module the window opens directly. Inside it, a
                    // "Town" target shows the "Home" module instead.
                    if (ModuleManager.CurDrag.name != "Expedition")
                    {
                        Window.Show(missionInterface.modules_name, missionInterface.page);
                        return;
                    }
                    if (missionInterface.modules_name == "Town")
                    {
                        ModuleManager.Show("Home");
                    }
                    else
                    {
                        Window.Show(missionInterface.modules_name, missionInterface.page);
                    }
                }
            }
            else
            {
                // The locked alert names the interface and formats the required level from
                // open_point into "com_playeropen".
                var text = missionInterface.name + " " + string.Format(XmlModel.GetLanguage("com_playeropen"), openLevel[1]);
                LabelAlert.Show(text);
            }
        }
    }
}
