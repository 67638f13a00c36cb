/*
 * Popup describing the holder of one region slot. Show stores the PlaceValue, and the XmlBuild
 * argument is not kept. CommitData fills the avatar, the level, the name and title chosen by
 * hostile, the office chosen by prestige, battle power, the message, place and region, and the
 * family emblem. Start loads the title and office tables, which the two lookup helpers search, and
 * clicking anywhere on the popup closes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaceDescPopup : UIAutoCommitBehaviour
{
    private UISprite mIcon;
    private UILabel mLbName;
    private UILabel mLbLevel;
    private UILabel mLbPlace;
    private UILabel mLbState;

    private UIItemDescLabel mIdlTitle;
    private UIItemDescLabel mIdlFight;
    private UIItemDescLabel mIdlOfficial;

    private UIFamilyEM mFamilyEM;

    private PlaceValue mData;

    private List<XmlRegionTitle> mTitles;
    private List<XmlOffice> mOffices;

    protected override void Start()
    {
        mTitles = XmlModel.GetAll<XmlRegionTitle>();
        mOffices = XmlModel.GetAll<XmlOffice>();

        mIcon = UnityHelper.GetSprite(transform, "Icon/Sprite");
        mLbName = UnityHelper.GetLabel(transform, "Icon/lbName");
        mLbLevel = UnityHelper.GetLabel(transform, "Icon/lbLevel");
        mLbPlace = UnityHelper.GetLabel(transform, "lbPlace");
        mLbState = UnityHelper.GetLabel(transform, "Bottom/Label");

        UnityHelper.GetLabel(transform, "lbFamily").text = XmlModel.GetLanguage("place_lianmeng");
        mIdlTitle = UnityHelper.Get<UIItemDescLabel>(transform, "lbTitle");
        mIdlFight = UnityHelper.Get<UIItemDescLabel>(transform, "lbFight");
        mIdlOfficial = UnityHelper.Get<UIItemDescLabel>(transform, "lbOfficial");
        mFamilyEM = UnityHelper.Get<UIFamilyEM>(transform, "FamilyEM");

        UIEventListener.Get(gameObject).onClick = Close;

        base.Start();
    }

    protected override void CommitData()
    {

        // Avatar sprite names are "h" followed by the id, e.g. "h12".
        mIcon.spriteName = "h" + mData.avatarID;
        mLbLevel.text = "Lv." + mData.level;

        // When no title matches, the name label and title row keep the text they already had.
        XmlRegionTitle title = GetTitleByPoint(mData.hostile);
        if (title != null)
        {
            mLbName.text = title.title_color + mData.nickname + "[-]";
            mIdlTitle.SetData(XmlModel.GetLanguage("place_chenghao"), title.title_color + title.title + "[-]", "", "", 22);
        }
        XmlOffice office = GetOfficeByPoint(mData.prestige);
        if (office != null)
        {
            mIdlOfficial.SetData(XmlModel.GetLanguage("place_guanzhi"), office.name, "", "", 22);
        }
        mIdlFight.SetData(XmlModel.GetLanguage("place_zhanli"), mData.battle_num, 22);
        mLbState.text = XmlModel.GetLanguage("place_liuyan") + mData.place_words;

        XmlBuild placeXml = XmlModel.Get<XmlBuild>(mData.place_id);
        // The place name comes from XmlBuild keyed by place_id and is followed by the region
        // number, e.g. "name : 3", in yellow.
        mLbPlace.text = "[ffff00]" + placeXml.name + " : " + mData.region_id + "[-]";

        mFamilyEM.SetData(mData.huid, mData.family_name);
    }

    public void Close(GameObject go = null)
    {
        PopupManager.RemovePopup(gameObject, true);
    }


    public void SetData(XmlBuild xml, PlaceValue data)
    {
        mData = data;
    }

    private XmlRegionTitle GetTitleByPoint(int point)
    {
        // Walks the titles in stored order and keeps the last one whose point is not above the
        // value, stopping at the first higher one, so the table is read as ascending. For example,
        // points 0, 100, 300 with value 150 give the second title, and a value below the first
        // gives null.
        XmlRegionTitle title = null;
        foreach (XmlRegionTitle xml in mTitles)
        {
            if (point < xml.point)
            {
                break;
            }
            title = xml;
        }
        return title;
    }

    /// <summary>
    /// mOffices is highest first (WorldOffice, as GlobalModel.GetOfficeAdd reads it): the first office
    /// whose prestige_required is at or below the value is returned; below every bound, the last
    /// one. mOffices must not be empty.
    /// </summary>
    private XmlOffice GetOfficeByPoint(int point)
    {
        // For example, with prestige_required 500, 200, 0 and value 250, index 0 fails and index 1
        // matches and is returned.
        int curLV = mOffices.Count - 1;
        for (int i = 0; i < mOffices.Count; i++)
        {
            if (point >= mOffices[i].prestige_required)
            {
                curLV = i;
                break;
            }
        }
        return mOffices[curLV];
    }

    /// <summary>
    /// 静态
    /// </summary>
    public static void Show(XmlBuild xml, PlaceValue data)
    {
        GameObject go = Instantiate(AssetManager.LoadAtModule("PlaceDescPopup", "Place"))as GameObject;
        PopupManager.AddPopup(go, true, false);

        PlaceDescPopup script = go.GetComponent<PlaceDescPopup>();
        // Data is set before InvalidNow so that CommitData sees it.
        script.SetData(xml, data);
        script.InvalidNow();
    }
}
