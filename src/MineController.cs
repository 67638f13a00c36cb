/*
 * Drives the mine map. It creates one UIMineBuild for each XmlBuild whose id lies strictly between
 * 11000000 and 12000000, keyed 1, 2, 3 in list order, then asks MineModel for area 1 of the user's
 * place. Each "GetFarmInfo" notification fills every slot whose key equals a plot's pos, hides the
 * other slots, updates the page label and restarts a timer that counts the plots' end and protect
 * times down. Back and Next move between area 1 and MineModel.MAX_FARM by sending a new request,
 * and a finished battle re-requests the current area. OnDestroy unregisters both observers and the
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineController : Controller
{
    private Transform mBuildTransform;
    private Dictionary<int, UIMineBuild> mBuilds;
    private GameObject mBuildPrefab;

    private GameObject mChange;
    private UIButton mBtnBack;
    private UIButton mBtnNext;
    private UILabel mLbInfo;

    private Vector3 mMapSize;
    private UserValue mUser;

    private BattleModel mBattleModel;
    private MineModel mModel;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<MineModel>();
        mModel.AddObserver("GetFarmInfo", GetFarmInfo);

        mBattleModel = ModelManager.GetModel<BattleModel>();
        mBattleModel.AddObserver("Finish", OnBattleFinish);
        mUser = GlobalModel.GetUser();
        mBuildTransform = UnityHelper.Get<Transform>(transform, "BuildScalePanel/BuildTransform");
        mMapSize = mBuildTransform.GetComponent<BoxCollider>().size;
        UIEventListener.Get(mBuildTransform.gameObject).onClick = OnClickMap;

        mBuildPrefab = Load("MineBuild");

        mChange = UnityHelper.GetObject(transform, "Change");

        mBtnBack = UnityHelper.GetButton(mChange, "Back");
        EventDelegate.Add(mBtnBack.onClick, delegate() { ChangePage(-1); });

        mBtnNext = UnityHelper.GetButton(mChange, "Next");
        EventDelegate.Add(mBtnNext.onClick, delegate() { ChangePage(1); });

        mLbInfo = UnityHelper.GetLabel(mChange, "Info");

        // RefreshBuild walks mBuilds when the list reply arrives, so the slots are created before
        // the request goes out.
        CreatBuilds();

        // Area 1 is the first page; RequestFarmlandList stores it in curArea, which ChangePage and
        // RefreshPage then read.
        mModel.RequestFarmlandList(mUser.place_id, 1);

        base.Start();
    }

    protected override void OnDestroy()
    {
        if (mModel != null)
        {
            mModel.RemoveObserver("GetFarmInfo", GetFarmInfo);
        }
        if (mBattleModel != null)
        {
            mBattleModel.RemoveObserver("Finish", OnBattleFinish);
        }
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
    }

    private void CreatBuilds()
    {
        mBuilds = new Dictionary<int, UIMineBuild>();
        List<XmlBuild> all = XmlModel.GetAll<XmlBuild>();
        int index = 0;
        foreach (XmlBuild xml in all)
        {
            // Keys start at 1 because index is raised before Add, so they compare directly with
            // FarmlandValue.pos in RefreshBuild, where rss[pos - 1] maps key 1 to the first entry.
            if (xml.id > 11000000 && xml.id < 12000000)
            {
                index++;
                mBuilds.Add(index, CreateBuild(xml));
            }
        }
    }

    private UIMineBuild CreateBuild(XmlBuild xml)
    {
        GameObject go = Instantiate(mBuildPrefab) as GameObject;
        go.transform.parent = mBuildTransform;
        go.transform.localScale = Vector3.one;

        // Slot coordinates come from the XML row and are relative to the map transform the slot
        // was just parented to.
        go.transform.localPosition = new Vector3(xml.x, xml.y);
        go.name = xml.key;

        UIMineBuild uiBuildScript = go.GetComponent<UIMineBuild>();
        uiBuildScript.xml = xml;

        return uiBuildScript;
    }

    /// <summary>
    /// 刷新建筑
    /// </summary>
    /// <param name="list"></param>
    private void RefreshBuild(FarmlandValue[] list)
    {
        bool hideBuild;
        // The resource row is looked up by place id, an underscore and curArea, e.g. "3_2" for
        // place 3, area 2. Its place field is a '|'-separated list giving each slot's output type,
        // so it must have at least as many entries as the highest matched pos.
        string[] rss = XmlModel.Get<XmlPlaceResource>(mUser.place_id + "_" + mModel.curArea).place.Split('|');
        // Slots with no plot of matching pos are hidden. A matched plot gets its type from rss
        // before Data is assigned, because UIMineBuild looks up XmlPlaceOutput by that type.
        foreach (int pos in mBuilds.Keys)
        {
            hideBuild = true;
            foreach (FarmlandValue farm in list)
            {
                if (pos == farm.pos)
                {
                    farm.type = rss[pos - 1];
                    mBuilds[pos].Data = farm;
                    hideBuild = false;
                    break;
                }
            }
            mBuilds[pos].gameObject.SetActive(!hideBuild);

        }

        RefreshPage();
    }

    private void StartUpdateTime()
    {
        // Removing before adding keeps a single registration when several list replies arrive.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1, -1);
    }

    /// <summary>
    /// Lowers every plot's end_time and protect_time by one per call and floors them at 0, so a
    /// plot at 1 reaches 0 and stays there.
    /// </summary>
    private void UpdateTime()
    {
        foreach (FarmlandValue farm in mModel.farmList)
        {
            farm.end_time--;
            if (farm.end_time <= 0)
            {
                farm.end_time = 0;
            }
            farm.protect_time--;
            if (farm.protect_time <= 0)
            {
                farm.protect_time = 0;
            }
        }
    }

    /// <summary>
    /// 点击地图空白处
    /// </summary>
    /// <param name="go"></param>
    private void OnClickMap(GameObject go)
    {
        BuildMenuPopup.Close();
    }

    /// <summary>
    /// 拖动地图
    /// </summary>
    /// <param name="go"></param>
    /// <param name="delta"></param>
    private void OnDragMap(GameObject go, Vector2 delta)
    {
        float posX = mBuildTransform.localPosition.x + delta.x;
        float posY = mBuildTransform.localPosition.y + delta.y;

        float maxX = (mMapSize.x - Config.RealWidth) / 2;
        float maxY = (mMapSize.y - Config.RealHeight) / 2;

        if (posX < -maxX || posX > maxX)
        {
            delta.x = 0;
        }
        if (posY < -maxY || posY > maxY)
        {
            delta.y = 0;
        }

        mBuildTransform.localPosition += (Vector3)delta;
    }

    private void GetFarmInfo(object data)
    {
        // Reads mModel.farmList rather than data; the model sets both from the same reply before
        // notifying.
        RefreshBuild(mModel.farmList);

        StartUpdateTime();

        CloudAlert.Hide(null, 0.7f);
    }

    private void OnBattleFinish(object data)
    {
        // Reloads the area currently shown so that changes from the battle appear.
        mModel.RequestFarmlandList(mUser.place_id, mModel.curArea);
    }

    private void ChangePage(int num)
    {
        // For example, on area 5 with MAX_FARM 5, Next gives 6 and nothing is sent; on area 1,
        // Back gives 0 and likewise nothing is sent.
        int curRegion = mModel.curArea + num;
        if (curRegion < 1 || curRegion > MineModel.MAX_FARM)
        {
            return;
        }
        mModel.RequestFarmlandList(mUser.place_id, curRegion);
    }

    private void RefreshPage()
    {
        // The label shows the place's name, then the area over MAX_FARM on the next line, e.g.
        // "2/5".
        XmlBuild xml = XmlModel.Get<XmlBuild>(mUser.place_id);
        mLbInfo.text = xml.name + "\n" + mModel.curArea + "/" + MineModel.MAX_FARM;
    }
}
