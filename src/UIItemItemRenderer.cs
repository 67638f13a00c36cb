/*
 * Draws one item slot (border, icon, icon background, count, selection, stars, rune overlay and an
 * optional countdown) from several data shapes. CommitData reduces each shape to an id, an
 * XmlRunesEquip or an XmlEquip and calls SetXmlDesc, which picks the record and calls SetVisiable
 * to toggle widgets. Temporary ItemValues start a one-second UpdateTime timer that counts down and
 * raises "TimeOut"; clicks raise "Select" with the current data.
 */
using System;
using UnityEngine;

/// <summary>
/// 被参考UIItemRenderer，道具对象
/// 关联：ItemRender.prefab
/// 传入参数：ItemValue
/// </summary>
public class UIItemItemRenderer : UIItemRenderer
{
    private UISprite mBg;
    private UISprite mIcon;
    private UISprite mIconBg;
    private GameObject mSelect;
    private UILabel mLbNum;
    private UILabel mLbTime;
    private UISprite mRunes;//劫牌掩版
    private GameObject mStars;//英灵星级
    private GameObject mStar2;//英灵星级2
    /// <summary>
    /// Seconds left on the countdown; UpdateTime decrements it on each call.
    /// </summary>
    private int mTime;
    /// <summary>
    /// Indexed by runes_position in the rune branch, so that value must be 0 to 6.
    /// </summary>
    public static Vector3[] QulityPosition = new Vector3[]
    {
        new Vector3(0,0,0),
        new Vector3(0,-10,0),
        new Vector3(0,-8.5f,0),
        new Vector3(0,-12,0),
        new Vector3(0,-14.5f,0),
        new Vector3(2,-14,0),
        new Vector3(3,-11,0)
    };
    /// <summary>
    /// Also indexed by runes_position, giving the rotated icon's local position.
    /// </summary>
    public static Vector3[] RunesRockPosition = new Vector3[]
    {
        new Vector3(0,0,0),//未使用
        new Vector3(0,0,0),
        new Vector3(0,-7,0),//-60
        new Vector3(0,10,0),//-120
        new Vector3(0,0,0),//-180
        new Vector3(0,10,0),//-240
        new Vector3(0,-4,0),//-300
    };

    protected override void Start()
    {
        mBg = UnityHelper.GetSprite(this.transform, "Border");
        mIcon = UnityHelper.GetSprite(this.transform, "Icon");
        mIconBg = UnityHelper.GetSprite(this.transform, "IconBg");
        mLbNum = UnityHelper.GetLabel(this.transform, "lbNum");
        mSelect = UnityHelper.GetObject(this.transform, "Select");
        mLbTime = UnityHelper.GetLabel(this.transform, "lbTime");
        mRunes = UnityHelper.GetSprite(this.transform, "Icon/runes");
        mStars = UnityHelper.GetObject(this.transform, "Star");
        mStar2 = UnityHelper.GetObject(this.transform, "Star/star2");
        UIEventListener.Get(this.gameObject).onClick = OnChooseItem;
        base.Start();
    }

    /// <summary>
    /// Removes the countdown so the timer stops calling into a destroyed cell.
    /// </summary>
    protected virtual void OnDestroy()
    {
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
    }

    protected override void CommitData()
    {
        // The rune branch rotates the icon, so the rotation is reset before any other data is
        // drawn.
        mIcon.transform.localEulerAngles=Vector3.zero;
        // Any earlier timer is removed first, so a reused cell never runs two countdowns or one
        // left from other data.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);

        if (mData == null)
        {
            Clear();
        }
        else if (mData is ItemValue)
        {
            ItemValue item = mData as ItemValue;
            if (item.item_id > 0)
            {
                SetXmlDesc(item.item_id, item.num);
                mSelect.SetActive(item.isSelect);
                mLbTime.gameObject.SetActive(item.isTemp);
                if (item.isTemp)
                {
                    mTime = item.cancel_bind_time;
                    UpdateTime();
                    // Only a positive time registers the repeating timer; otherwise the single
                    // call above has already shown 00:00:00 and raised "TimeOut".
                    if (mTime > 0)
                    {
                        UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1f, -1);
                    }
                }
            }
            else
            {
                Clear();
            }
        }
        else if (mData is StoneFuInfoVOListValue)
        {
            StoneFuInfoVOListValue stone = mData as StoneFuInfoVOListValue;
            // Looked up as XmlRunesEquip by itemid; the rune branch ignores the count.
            SetXmlDesc(XmlModel.Get<XmlRunesEquip>(stone.itemid), 1);
            mSelect.SetActive(stone.isSelect);
        }
        //物品奖励柜子界面的物品
        else if (mData is CommonRewardValue)
        {
            CommonRewardValue common = mData as CommonRewardValue;
            // With bid 7 or 21 the item id is in id; any other bid is itself used as the id.
            SetXmlDesc(common.bid == 7 || common.bid == 21 ? common.id : common.bid, common.num);
        }
        else if (mData is string)
        {
            string[] temp = mData.ToString().Split(',');
            if (temp.Length == 3)
            {
                // "7,500,3" shows item 500 with count 3, and "500,9,3" also shows item 500, since
                // only a first part of "7" moves the id to the second part.
                SetXmlDesc(temp[0] == "7" ? int.Parse(temp[1]) : int.Parse(temp[0]), int.Parse(temp[2]));
            }
            else if (temp.Length == 1 && temp[0] != string.Empty)
            {
                // A single non-empty part is an id with count 1; any other shape draws nothing new
                // and leaves the earlier sprites in place.
                SetXmlDesc(int.Parse(temp[0]), 1);
            }
        }
        else if (mData is GeneralsCultureData)
        {
            GeneralsCultureData generalsdata = mData as GeneralsCultureData;
            SetXmlDesc(generalsdata.itemId, 1);
        }
        else
        {
            // Ints, XmlRunesEquip and XmlEquip are handled directly by SetXmlDesc; any other type
            // hides the icon.
            SetXmlDesc(mData, 1);
        }
    }

    private void Clear()
    {
        SetXmlDesc(0, 0);
        mSelect.SetActive(false);
        mLbTime.gameObject.SetActive(false);
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
    }

    private void SetXmlDesc(object data, int num = 1)
    {
        if (data is int)
        {
            // Ids above 37010000 are looked up as XmlRunesEquip; all other positive ids as
            // XmlEquip.
            int dataValue = (int)data;
            //劫牌岩板
            if (dataValue > 37010000)
                SetXmlDesc(XmlModel.Get<XmlRunesEquip>(dataValue), num);
            //道具
            else if (dataValue > 12010000)
                SetXmlDesc(XmlModel.Get<XmlEquip>(dataValue), num);
            else if (dataValue > 0)
                SetXmlDesc(XmlModel.Get<XmlEquip>(dataValue), num);
            else
            {
                // Zero or negative ids hide the slot.
                SetVisiable(false);
            }
        }
        else if (data is XmlRunesEquip)
        {
            XmlRunesEquip xml = data as XmlRunesEquip;
            // num -1 marks a rune: the count label stays hidden and the runes overlay is shown.
            SetVisiable(true, -1);
            mRunes.spriteName = xml.belong_suit + "_" + xml.quality_id;
            mRunes.transform.localPosition = QulityPosition[xml.runes_position];
            // Every rune uses item 21's icon; the rotation and position set below tell the
            // positions apart.
            mIcon.spriteName = XmlModel.Get<XmlEquip>(21).item_icon;
            // runes_position 1 gives 180 degrees and each later position 60 less, so 3 gives 60
            // and 6 gives -120.
            mIcon.transform.localEulerAngles = new Vector3(0f, 0f, 180 - 60 * (xml.runes_position - 1));
            mIcon.transform.localPosition = RunesRockPosition[xml.runes_position];
            mRunes.transform.eulerAngles = Vector3.one;
            mBg.spriteName = "item_" + xml.quality_id;
            mIconBg.spriteName = "bg_" + xml.quality_id;
        }
        else if (data is XmlEquip)
        {
            XmlEquip xml = data as XmlEquip;
            SetVisiable(true, num, xml.star_num);
            mLbNum.text = num.ToString();
            mIcon.spriteName = xml.item_icon;
            mBg.spriteName = "item_" + xml.quality_id;
            mIconBg.spriteName = "bg_" + xml.quality_id;
        }
        else
        {
            // Also reached when a lookup returns null, since null matches neither type.
            SetVisiable(false);
        }
    }

    private void OnChooseItem(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler("Select", mData);
        }
    }

    private void SetVisiable(bool visable, int num = 0, int star = 0)
    {
        mIcon.gameObject.SetActive(visable);
        mIconBg.gameObject.SetActive(visable);
        if (!visable)
        {
            // An empty slot switches the border to item_slot, while the hidden icon background
            // keeps its old sprite.
            mBg.spriteName = "item_slot";
        }
        // The count shows only above 1, so num 1 and the rune flag -1 both hide it.
        mLbNum.gameObject.SetActive(num > 1);

        if (mStars != null)
        {
            // star 1 shows the star group, and star 2 or more also shows star2.
            mStars.SetActive(star > 0);
        }
        if (mStar2 != null)
        {
            mStar2.SetActive(star > 1);
        }
        if (mRunes != null)
        {
            mRunes.gameObject.SetActive(num == -1);
        }
    }

    /// <summary>
    /// Formats seconds as hours, minutes and seconds: 3725 gives 01:02:05, from 3725 / 3600 = 1,
    /// 125 / 60 = 2 and 125 % 60 = 5.
    /// </summary>
    private void UpdateTime()
    {
        // The timer is removed before "TimeOut" is raised, so the timer does not raise it again.
        if (mTime <= 0)
        {
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
            mLbTime.text = "00:00:00";
            if (eventHandler != null)
            {
                eventHandler("TimeOut", mData);
            }
        }
        else mLbTime.text = string.Format("{0:00}:{1:00}:{2:00}", mTime / 3600, mTime % 3600 / 60, mTime % 3600 % 60);
        // Decrements after display, so the label shows the value from before this tick.
        mTime--;
    }
}
