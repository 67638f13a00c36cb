/*
 * Renders one entry of a building action menu from BuildMenuData. CommitData uses the icon
 * "small_menu" plus the entry id, and changes the icon or name for a few ids. It also takes a
 * countdown in seconds from the attached data. A one-second timer then shows the remaining time in
 * red until it reaches zero. A click reports the entry id and data to eventHandler.
 */
using UnityEngine;

public class UIBuildMenuRender : UIItemRenderer
{
    private UISprite mImg;
    private UILabel mLbName;
    private UILabel mLbTime;
    /// <summary>
    /// Remaining seconds of the countdown. 0 or less shows nothing.
    /// </summary>
    private int mTime;

    protected override void Start()
    {
        mImg = UnityHelper.GetSprite(transform, "Icon");
        mLbName = UnityHelper.GetLabel(transform, "lbName");
        mLbTime = UnityHelper.GetLabel(transform, "lbTime");

        UIEventListener.Get(gameObject).onClick = OnClickItem;
        base.Start();
    }

    protected void OnDestroy()
    {
        // The timer is removed on destroy so it stops calling UpdateTime on this object.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
    }

    protected override void CommitData()
    {
        BuildMenuData bmdata = mData as BuildMenuData;

        // Reset on every commit so an entry without a countdown shows no time left over from
        // earlier data.
        mTime = 0;
        string name = "small_menu" + bmdata.id;
        switch (bmdata.id)
        {
            case "3":
                //农场
                BuildingValue sv = bmdata.data as BuildingValue;
                // Id 3 uses small_menu18 when the attached building's bid matches the city model's
                // Farm entry.
                if (sv != null && sv.bid == ModelManager.GetModel<CityModel>().GetXmlByName("Farm").id)
                {
                    name = "small_menu18";
                }
                break;
            case "7":
                // Id 7 counts down from the user's migrate value.
                mTime = GlobalModel.GetUser().migrate;
                break;
            case "12":
                PlaceValue pv = bmdata.data as PlaceValue;
                if (pv != null)
                {
                    mTime = pv.cold_time;
                    // When is_friend is 1, the icon changes and place_fightf is written back into
                    // bmdata.name. Otherwise place_attack is used.
                    if (pv.is_friend == 1)
                    {
                        name = "small_menu20";
                        bmdata.name = XmlModel.GetLanguage("place_fightf");
                    }
                    else
                    {
                        bmdata.name = XmlModel.GetLanguage("place_attack");
                    }
                }
                break;
            case "14":
                if (bmdata.data != null)
                {
                    mTime = (bmdata.data as PlaceValue).cold_time;
                }
                break;
            case "16":
                if (bmdata.data != null)
                {
                    mTime = (bmdata.data as FarmlandValue).protect_time;
                }
                break;
        }
        mImg.spriteName = name;
        mLbName.text = bmdata.name;

        StartUpdateTime();
    }

    private void StartUpdateTime()
    {
        // Called at once so the time appears without waiting a full second.
        UpdateTime();

        // Removing before adding keeps a single registration when CommitData runs more than once.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1.0f);
    }

    private void UpdateTime()
    {
        // With mTime 3, the entry shows 3, 2 and 1 on successive ticks. The next tick clears the
        // text and unregisters the timer.
        if (mTime <= 0)
        {
            mLbTime.text = string.Empty;
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        }
        else
        {
            mLbTime.text =  "[ff0000]" + TimeHelper.GetString(mTime) + "[-]";
            mTime--;
        }
    }

    private void OnClickItem(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler((mData as BuildMenuData).id, mData);
        }
    }
}
