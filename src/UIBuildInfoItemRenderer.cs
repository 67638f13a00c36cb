/*
 * Fills one row of a building info list from a BuildInfoData item. CommitData picks the config
 * table that matches the building's module, reads the row for the item's level, and writes level,
 * prosperity, cost, time and one to three effect values into labels found in Start. When isNext is
 * set, values get color tags and the gold and time labels are filled. Otherwise mostly prosperity
 * and effect values are written. Levels above 100 skip the tables, show a placeholder time and
 * hide the gold label.
 */
using System;
using UnityEngine;

/// <summary>
/// 建筑信息
/// </summary>
public class UIBuildInfoItemRenderer : UIItemRenderer
{
    /// <summary>
    /// 等级
    /// </summary>
    private UILabel mLblLevel;
    /// <summary>
    /// 繁荣度
    /// </summary>
    private UILabel mLblProsperity;

    /// <summary>
    /// Caption beside the prosperity value. CommitData sets it for every module in the table
    /// branch.
    /// </summary>
    private UILabel mLblProsperityText;
    /// <summary>
    /// 需要时间
    /// </summary>
    private UILabel mLblNeedTime;
    /// <summary>
    /// 需要金币
    /// </summary>
    private UILabel mLblNeedGold;     
    /// <summary>
    /// 效果值
    /// </summary>
    private UILabel mLblValue;
    /// <summary>
    /// 其他效果
    /// </summary>
    private UILabel mLblOther;
    /// <summary>
    /// Third effect value line. Only the Training case writes it.
    /// </summary>
    private UILabel mLblOther1;

    /// <summary>
    /// Caption labels beside the value fields. Each carries a UIAddSpriteAtLabel that is given a
    /// 0.8 sprite scale and refreshed after its text changes.
    /// </summary>
    private UILabel mLblValueText; 
    private UILabel mLblOtherText; 
    private UILabel mLblOtherText1;

    /// <summary>
    /// All paths are relative to this renderer's transform. CommitData uses every label without
    /// checking it, so each child must exist in the prefab.
    /// </summary>
    protected override void Start()
    {
        mLblLevel = UnityHelper.GetLabel(transform, "level");
        mLblProsperity = UnityHelper.GetLabel(transform, "Effer/prosperity");
        mLblProsperityText = UnityHelper.GetLabel(transform, "Effer/prosperityLabel");
        mLblNeedTime = UnityHelper.GetLabel(transform, "needTime");
        mLblNeedGold = UnityHelper.GetLabel(transform, "needGold");
        mLblValue = UnityHelper.GetLabel(transform, "Effer/value");
        mLblValueText = UnityHelper.GetLabel(transform, "Effer/valueLabel");
        mLblOther = UnityHelper.GetLabel(transform, "Effer/other");
        mLblOtherText = UnityHelper.GetLabel(transform, "Effer/otherLabel");
        mLblOther1 = UnityHelper.GetLabel(transform, "Effer/other1");
        mLblOtherText1 = UnityHelper.GetLabel(transform, "Effer/otherLabel1");
        base.Start();
    }

    protected override void CommitData()
    {
        // A null item leaves every label as it was.
        if (mData != null)
        {
            BuildInfoData data = (BuildInfoData)mData;
            // Only levels up to 100 are looked up in the per-building tables. Higher levels take
            // the placeholder branch at the end.
            if ((data.level <= 100))
            {
                // A module name not listed here changes no value labels. It still gets the
                // prosperity caption and a visible gold label after the switch.
                switch (data.module)
                {
                    case "Camp":
                        // Each building table is read by level. The row for data.level supplies
                        // every number this case shows.
                        XmlBarracks xmlBarracks = XmlModel.Get<XmlBarracks>(data.level);
                        // camp_level is a format string whose first placeholder takes the level
                        // from the table row.
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlBarracks.level);
                        //训练士兵
                        mLblValueText.text = XmlModel.GetLanguage("camp_tranning") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        // isNext shows the upgrade preview: green prosperity, time and effect
                        // value, gold cost in white, and time formatted by TimeHelper.
                        if (data.isNext)
                        {
                            mLblProsperity.text = ColorConfig.FormatText(xmlBarracks.prosperity_value.ToString(), "[00ff00]");
                            mLblNeedGold.text = ColorConfig.FormatText(xmlBarracks.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlBarracks.time_required), "[00ff00]");
                            mLblValue.text = ColorConfig.FormatText(xmlBarracks.training.ToString(), "[00ff00]");
                        }
                        else
                        {
                            // Without isNext, the gold and time labels are not written here and
                            // keep their earlier text.
                            mLblProsperity.text = xmlBarracks.prosperity_value.ToString();
                            mLblValue.text = xmlBarracks.training.ToString();
                        }
                        break;
                    case "Town":
                        XmlCastle xmlCastle = XmlModel.Get<XmlCastle>(data.level);
                        mLblLevel.text = String.Format(XmlModel.GetLanguage("camp_level"), xmlCastle.level);
                        if (data.isNext)
                        {
                            mLblNeedGold.text = ColorConfig.FormatText(xmlCastle.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlCastle.time_required), "[00ff00]");
                            mLblProsperity.text = ColorConfig.FormatText(xmlCastle.prosperity_value.ToString(), "[00ff00]");
                            //开放建筑数量
                            if(xmlCastle.client_open_build != string.Empty) {
                                mLblValueText.text = XmlModel.GetLanguage("city_jianzhu") + " ";
                                mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                                mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                                mLblValue.text = ColorConfig.FormatText(xmlCastle.client_open_build, "[00ff00]");
                            } else
                                mLblValue.text = string.Empty;
                        } else
                        {
                            // For a non-preview Town row only prosperity changes. Town writes no
                            // value caption in this branch.
                            mLblProsperity.text = xmlCastle.prosperity_value.ToString();
                        }
                        break;
                        //仓库
                    case "Storage":
                        XmlWarehouse xmlStorage = XmlModel.Get<XmlWarehouse>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlStorage.level);
                        //金币保险柜上限
                        mLblValueText.text = XmlModel.GetLanguage("camp_jinbi") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        //粮食保险柜上限
                        mLblOtherText.text = XmlModel.GetLanguage("camp_rice") + " ";
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        if (data.isNext)
                        {
                            mLblProsperity.text = ColorConfig.FormatText(xmlStorage.prosperity_value.ToString(), "[00ff00]");
                            mLblNeedGold.text = ColorConfig.FormatText(xmlStorage.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlStorage.time_required), "[00ff00]");

                            // vault fills the first value line and granary the second, in both
                            // branches.
                            mLblValue.text = ColorConfig.FormatText(xmlStorage.vault.ToString(), "[00ff00]");
                            mLblOther.text = ColorConfig.FormatText(xmlStorage.granary.ToString(), "[00ff00]");
                        }
                        else
                        {
                            mLblProsperity.text = xmlStorage.prosperity_value.ToString();
                            mLblValue.text = xmlStorage.vault.ToString();
                            mLblOther.text = xmlStorage.granary.ToString();
                        }
                        break;
                    //民宿
                    case "House":
                    // All four House keys share the residence table.
                    case "House1":
                    case "House2":
                    case "House3":
                        XmlResidence xmlHouse = XmlModel.Get<XmlResidence>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlHouse.level);
                        //居所
                        mLblValueText.text = XmlModel.GetLanguage("camp_host") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        //居所上限
                        mLblOtherText.text = XmlModel.GetLanguage("camp_max") + " ";
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        if (data.isNext)
                        {
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlHouse.time_required), "[00ff00]");
                            mLblNeedGold.text = ColorConfig.FormatText(xmlHouse.coins_required.ToString(), "[ffffff]");
                            mLblProsperity.text = ColorConfig.FormatText(xmlHouse.prosperity_value.ToString(), "[00ff00]");
                            // Hourly output gets "/h" appended, so gold_output_hour 120 shows as
                            // "120/h" in green.
                            mLblValue.text = ColorConfig.FormatText(xmlHouse.gold_output_hour.ToString() + "/h", "[00ff00]");
                            mLblOther.text = ColorConfig.FormatText(xmlHouse.maxgold.ToString(), "[00ff00]");
                        }
                        else
                        {
                            mLblProsperity.text = xmlHouse.prosperity_value.ToString();
                            mLblValue.text = xmlHouse.gold_output_hour.ToString() + "/h";
                            mLblOther.text = xmlHouse.maxgold.ToString();
                        }
                        break;
                    case "Farm":
                        XmlFarm xmlFarm = XmlModel.Get<XmlFarm>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlFarm.level);
                        //每小时粮食产量
                        mLblValueText.text = XmlModel.GetLanguage("camp_hostLiang") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        //农田上限
                        mLblOtherText.text = XmlModel.GetLanguage("camp_maxLiang") + " ";
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        if (data.isNext)
                        {
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlFarm.time_required), "[00ff00]");
                            mLblNeedGold.text = ColorConfig.FormatText(xmlFarm.coins_required.ToString(), "[ffffff]");
                            mLblProsperity.text = ColorConfig.FormatText(xmlFarm.prosperity_value.ToString(), "[00ff00]");
                            mLblValue.text = ColorConfig.FormatText(xmlFarm.grain_hour.ToString() + "/h", "[00ff00]");
                            mLblOther.text = ColorConfig.FormatText(xmlFarm.maxgrain.ToString(), "[00ff00]");
                        }
                        else
                        {
                            mLblProsperity.text = xmlFarm.prosperity_value.ToString();
                            mLblValue.text = xmlFarm.grain_hour.ToString() + "/h";
                            mLblOther.text = xmlFarm.maxgrain.ToString();
                        }
                        break;
                    case "Training":
                        XmlArena xmlArena = XmlModel.Get<XmlArena>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlArena.level);
                        // Difference in conscript between this level and the one below. It only
                        // decides whether the third line is colored.
                        float addValue = 0;
                        //最大雇佣佣兵数
                        mLblValueText.text = XmlModel.GetLanguage("arena_mercenaries") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        //标准训练数
                        mLblOtherText.text = XmlModel.GetLanguage("arena_soldier") + " ";
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblOtherText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        //额外训练数
                        mLblOtherText1.text = XmlModel.GetLanguage("arena_conscript") + " ";
                        mLblOtherText1.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblOtherText1.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        if (data.isNext)
                        {
                            // Reads the row one level lower to measure how much conscript changes
                            // with this upgrade.
                            XmlArena xmlNextArena = XmlModel.Get<XmlArena>(data.level - 1);
                            addValue = xmlArena.conscript - xmlNextArena.conscript;
                            mLblProsperity.text = ColorConfig.FormatText(xmlArena.prosperity_value.ToString(), "[00ff00]");
                            mLblNeedGold.text = ColorConfig.FormatText(xmlArena.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlArena.time_required), "[00ff00]");
                            mLblValue.text = ColorConfig.FormatText(xmlArena.mercenaries.ToString(), "[00ff00]");
                            mLblOther.text = ColorConfig.FormatText(xmlArena.soldier.ToString(), "[00ff00]");
                            // The third line is "100/  #W# " followed by conscript times 100. For
                            // example, conscript 3 gives "100/  #W# 300". It is wrapped in green
                            // only when conscript differs from the level below.
                            mLblOther1.text = addValue != 0 ? ColorConfig.FormatText("100/  #W# " + (xmlArena.conscript * 100).ToString(), "[00ff00]") :
                                "100/  #W# " + (xmlArena.conscript * 100).ToString();
                        }
                        else
                        {
                            mLblProsperity.text = xmlArena.prosperity_value.ToString();
                            mLblValue.text = xmlArena.mercenaries.ToString();
                            mLblOther.text = xmlArena.soldier.ToString();
                            // Same text as the preview, always uncolored.
                            mLblOther1.text =  "100/  #W# " + (xmlArena.conscript * 100).ToString();
                        }
                        // Refreshed after either branch because both write mLblOther1.
                        mLblOther1.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblOther1.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        break;
                    case "Meeting":
                        XmlMeeting xmlMeeting = XmlModel.Get<XmlMeeting>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlMeeting.level);
                        if (data.isNext)
                        {
                            mLblNeedGold.text = ColorConfig.FormatText(xmlMeeting.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlMeeting.time_required), "[00ff00]");
                            mLblProsperity.text = ColorConfig.FormatText(xmlMeeting.prosperity_value.ToString(), "[00ff00]");
                        }
                        else
                        {
                            mLblProsperity.text = xmlMeeting.prosperity_value.ToString();
                        }
                        break;
                    case "Smithy":
                        XmlSmithy xmlSmithy = XmlModel.Get<XmlSmithy>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlSmithy.level);
                        //暴击等级
                        mLblValueText.text = XmlModel.GetLanguage("smithy_critlv") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        if (data.isNext)
                        {
                            mLblNeedGold.text = ColorConfig.FormatText(xmlSmithy.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlSmithy.time_required), "[00ff00]");
                            // strengthen_crit is divided by 10 to make a percentage, so 125 shows
                            // as "12.5%".
                            string value = (xmlSmithy.strengthen_crit / 10.0f).ToString() + "%";
                            mLblValue.text = ColorConfig.FormatText(value, "[00ff00]");
                            mLblProsperity.text = ColorConfig.FormatText(xmlSmithy.prosperity_value.ToString(), "[00ff00]");
                        }
                        else
                        {
                            mLblProsperity.text = xmlSmithy.prosperity_value.ToString();
                            string value = (xmlSmithy.strengthen_crit / 10.0f).ToString() + "%";
                            mLblValue.text = value;
                        }
                        break;
                    case "Market":
                        XmlMarket xmlMarket = XmlModel.Get<XmlMarket>(data.level);
                        mLblLevel.text = string.Format(XmlModel.GetLanguage("camp_level"), xmlMarket.level);
                        //交易场数
                        mLblValueText.text = XmlModel.GetLanguage("marker_trading") + " ";
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                        mLblValueText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                        if (data.isNext)
                        {
                            mLblProsperity.text = ColorConfig.FormatText(xmlMarket.prosperity_value.ToString(), "[00ff00]");
                            mLblNeedGold.text = ColorConfig.FormatText(xmlMarket.coins_required.ToString(), "[ffffff]");
                            mLblNeedTime.text = ColorConfig.FormatText(TimeHelper.GetString(xmlMarket.time_required), "[00ff00]");
                            mLblValue.text = ColorConfig.FormatText(xmlMarket.trading.ToString(), "[00ff00]");
                        }
                        else
                        {
                            mLblProsperity.text = xmlMarket.prosperity_value.ToString();
                            mLblValue.text = xmlMarket.trading.ToString();
                        }
                        break;
                };
                //繁荣度
                mLblProsperityText.text = XmlModel.GetLanguage("camp_fanrong") + " ";
                mLblProsperityText.GetComponent<UIAddSpriteAtLabel>().spriteScale = 0.8f;
                mLblProsperityText.GetComponent<UIAddSpriteAtLabel>().Refresh();
                // Shown again here because the over-100 branch hides it, and a later commit must
                // undo that.
                mLblNeedGold.gameObject.SetActive(true);
            }
            else
            {
                // The over-100 branch only replaces the time with a dashed placeholder and hides
                // gold. Every other label keeps its previous text.
                mLblNeedTime.text = ColorConfig.FormatText("--：--：--", "[00ff00]");
                mLblNeedGold.gameObject.SetActive(false);
            }
        }
    }
}
