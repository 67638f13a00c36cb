/*
 * Runs the world map. Start builds one UIWorldBuild for each unlocked world building, subscribes
 * to PlaceModel and FamilyModel events and requests world info. World and place replies both feed
 * city data into the matching buildings and restart a timer that counts down each city's
 * buff_time. Dragging moves the building layer within the map bounds, and OnDestroy removes the
 * observers and the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldController : Controller
{
    private Transform mBuildTransform;
    private Dictionary<int, UIWorldBuild> mBuilds;

    private GameObject mBuildPrefab;
    private Vector3 mMapSize;

    private PlaceModel mPlaceModel;
    private FamilyModel mFamilyModel;

    protected override void Start()
    {
        //建筑切换相关
        mBuildTransform = UnityHelper.Get<Transform>(transform, "BuildScalePanel/BuildTransform");
        // The collider size serves as the map size for the drag limits.
        mMapSize = mBuildTransform.GetComponent<BoxCollider>().size;
        UIEventListener.Get(mBuildTransform.gameObject).onDrag = OnDragMap;
        UIEventListener.Get(mBuildTransform.gameObject).onClick = OnClickMap;
        mBuildPrefab = Load("WorldBuild");

        mPlaceModel = ModelManager.GetModel<PlaceModel>();
        mPlaceModel.AddObserver("GetWorldInfo", GetWorldInfo);
        mPlaceModel.AddObserver("MoveSuccess", MoveSuccess);
        mPlaceModel.AddObserver("GetPlaceInfo", GetPlaceInfo);

        // Buildings are created before the world info request, so RefreshBuild can find them in
        // mBuilds when the reply arrives.
        CreatBuilds();

        mFamilyModel = ModelManager.GetModel<FamilyModel>();
        mFamilyModel.AddObserver("openCityWar", OnOpenCityWar);

        mPlaceModel.RequestWorldInfo();
        base.Start();
    }

    protected override void OnDestroy()
    {
        if (mPlaceModel != null)
        {
            mPlaceModel.RemoveObserver("GetWorldInfo", GetWorldInfo);
            mPlaceModel.RemoveObserver("MoveSuccess", MoveSuccess);
            mPlaceModel.RemoveObserver("GetPlaceInfo", GetPlaceInfo);
        }
        if (mFamilyModel != null)
        {
            mFamilyModel.RemoveObserver("openCityWar", OnOpenCityWar);
        }
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
    }

    private void GetWorldInfo(object data)
    {
        RefreshBuild(data as WorldCityValue[]);
        StartUpdateTime();
        CloudAlert.Hide(null);
    }

    private void GetPlaceInfo(object data)
    {
        RefreshBuild(data as WorldCityValue[]);
        StartUpdateTime();
        CloudAlert.Hide(null);
    }

    private void StartUpdateTime()
    {
        // Removing before adding keeps a single timer registration when replies repeat; no timer
        // runs while worldList is null.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        if (mPlaceModel.worldList != null)
        {
            UpdateManager.GetInstance().AddTimerHandler(UpdateTime);
        }
    }

    private void UpdateTime()
    {
        foreach (WorldCityValue wcv in mPlaceModel.worldList)
        {
            // Each tick lowers every city's buff_time by one, floored at 0.
            wcv.buff_time--;
            if (wcv.buff_time <= 0)
            {
                wcv.buff_time = 0;
            }
        }
    }

    private void MoveSuccess(object data)
    {
        ModuleManager.Show("Home");
        CityController.ShowToggle();
    }

    private void CreatBuilds()
    {
        int level = GlobalModel.GetUser().level;
        mBuilds = new Dictionary<int, UIWorldBuild>();
        List<XmlBuild> buildList = XmlModel.GetAll<XmlBuild>();
        foreach (XmlBuild xml in buildList)
        {
            // Only ids strictly between 13000000 and 14000000 whose open_point the user has
            // reached get a building, keyed by id.
            if (xml.id > 13000000 && xml.id < 14000000 && level >= xml.open_point)
            {
                mBuilds.Add(xml.id, CreateBuild(xml));
            }
        }
    }

    private UIWorldBuild CreateBuild(XmlBuild xml)
    {
        GameObject go = GameObject.Instantiate(mBuildPrefab) as GameObject;
        go.transform.parent = mBuildTransform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(xml.x, xml.y);
        go.name = xml.key;
        // Each building forwards its drags, so dragging over a building moves the map too.
        UIEventListener.Get(go).onDrag = OnDragMap;
        UIWorldBuild build = go.GetComponent<UIWorldBuild>();
        build.xml = xml;
        return build;
    }

    private void RefreshBuild(WorldCityValue[] list)
    {
        foreach (WorldCityValue city in list)
        {
            // Cities without a created building are skipped.
            if (mBuilds.ContainsKey(city.place_id))
            {
                mBuilds[city.place_id].Data = city;
            }
        }
    }

    private void OnClickMap(GameObject go)
    {
        BuildMenuPopup.Close();
    }

    private void OnDragMap(GameObject go, Vector2 delta)
    {
        float targetX = mBuildTransform.localPosition.x + delta.x;
        float targetY = mBuildTransform.localPosition.y + delta.y;

        // The allowed offset each way is half of the map's excess over the screen. For example,
        // map width 2000 and RealWidth 1000 give ±500, so at x 490 a drag of 20 would reach 510
        // and its x part is dropped.
        float targetWidth = (mMapSize.x - Config.RealWidth) / 2;
        float targetHeight = (mMapSize.y - Config.RealHeight) / 2;

        if (targetX < -targetWidth || targetX > targetWidth)
            delta.x = 0;
        if (targetY < -targetHeight || targetY > targetHeight)
            delta.y = 0;
        mBuildTransform.localPosition += (Vector3)delta;
    }
    /// <summary>
    /// 宣战陪练
    /// </summary>
    /// <param name="data"></param>
    private void OnOpenCityWar(object data)
    {
        FamilyCityPopup.Show(data, null, null);
    }
}
