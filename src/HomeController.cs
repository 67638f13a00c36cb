/*
 * Home city map. Start creates a UIHomeBuild for each XmlBuild with id above 22000000 in the
 * static mBuilds, subscribes to city and resource notifications and requests building info.
 * Replies flow through RefreshBuilds into each widget's Data. Dragging pans the map within the
 * BoxCollider size. The static MoveToBuild and GetBuildByName let other classes centre the map on
 * a building or find its widget by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeController : Controller
{
	private static Dictionary<int, UIHomeBuild> mBuilds = null;
	public static void MoveToBuild(string name)
    {
		// The camera may move at most half of the excess of a 1920 by 1080 map over the screen in
		// each direction. Example: RealWidth 1280 gives maxX 320, so a building at x 500 is
		// clamped to 320 and the map moves to x -320.
		float maxX = (1920 - Config.RealWidth) / 2;
		float maxY = (1080 - Config.RealHeight) / 2;
		XmlBuild xml = ModelManager.GetModel<CityModel>().GetXmlByName(name);
		float x = xml.x;
		float y = xml.y;
		if (xml.x > 0 && xml.x > maxX)
			x = maxX;
		else if (xml.x < 0 && xml.x < -maxX)
			x = -maxX;
		if (xml.y > 0 && xml.y > maxY)
			y = maxY;
		else if (xml.y < 0 && xml.y < -maxY)
			y = -maxY;
		// The map is found by path through the first UIRoot, so this works without a
		// HomeController instance.
		GameObject go = UnityHelper.GetObject(UIRoot.list[0].gameObject,"City/Home/BuildScalePanel/BuildTransform");
		go.transform.localPosition = new Vector3(-x, -y);
    }

	public static UIHomeBuild GetBuildByName(string name)
    {
		if (mBuilds != null)
		{
			foreach (UIHomeBuild info in mBuilds.Values)
			{
				if (info.xml.key == name)
					return info;
			}
		}
		return null;
    }

    private Transform mBuildTransform;
    private GameObject mBuildPrefab;

    private CityModel mCityModel;
    private GlobalModel mGlobalModel;

	private Vector3 mMapSize;
	protected override void Start()
	{
		mBuildTransform = UnityHelper.GetObject(transform, "BuildScalePanel/BuildTransform").transform;
		mMapSize = mBuildTransform.GetComponent<BoxCollider>().size;

		UIEventListener.Get(mBuildTransform.gameObject).onDrag = OnDragMap;
		UIEventListener.Get(mBuildTransform.gameObject).onClick = OnClickMap;
		mBuildPrefab = Load("HomeBuild");
        mCityModel = ModelManager.GetModel<CityModel>();
        mCityModel.AddObserver("GetBuildInfo", OnGetBuildingInfo);
        mCityModel.AddObserver("UpGradeBuild", OnUpGradeBuild);

        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mGlobalModel.AddObserver("UpdateResource", OnUpdateResource);

        CreatBuilds();
        mCityModel.RequsetBuildingInfo();

        if (GlobalModel.GetUser().isGuide)
        {
            ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenHome");
        }
        base.Start();
	}

    protected override void OnDestroy()
    {
        // Observers are removed so the models stop calling into a destroyed controller.
        if (mCityModel != null)
        {
            mCityModel.RemoveObserver("GetBuildInfo", OnGetBuildingInfo);
            mCityModel.RemoveObserver("UpGradeBuild", OnUpGradeBuild);
            mCityModel = null;
        }

        if (mGlobalModel != null)
        {
            mGlobalModel.RemoveObserver("UpdateResource", OnUpdateResource);
        }
    }

    private void CreatBuilds()
    {
		mBuilds = new Dictionary<int, UIHomeBuild>();
        List<XmlBuild> list = XmlModel.GetAll<XmlBuild>();
        foreach (XmlBuild item in list)
        {
            // Only ids above 22000000 are placed on this map. UIHomeBuild gates ids above 23000000
            // by user level and the rest by town level.
            if (item.id > 22000000)
                mBuilds.Add(item.id, CreateBuild(item));
        }
    }

    private UIHomeBuild CreateBuild(XmlBuild xml)
    {
        GameObject go = Object.Instantiate(mBuildPrefab) as GameObject;
        go.transform.parent = mBuildTransform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(xml.x, xml.y);
        go.name = xml.key;
        UIEventListener.Get(go).onDrag = OnDragMap;
        UIHomeBuild build = go.GetComponent<UIHomeBuild>();
        build.xml = xml;
        return build;
    }

    private void RefreshBuilds(BuildingValue[] infos)
    {
        foreach (BuildingValue info in infos)
        {
            // Server entries with no matching widget are ignored.
            if (mBuilds.ContainsKey(info.bid))
            {
                mBuilds[info.bid].Data = info;
            }
        }

        // Builds with ids above 23000000 are invalidated here whatever the reply held, so they
        // redraw against the current user.
        RefreshClasslessBuild();
        mCityModel.NotifyAnObserver("UpdateInfo");
    }


    private void RefreshClasslessBuild()
    {
        foreach (UIHomeBuild item in mBuilds.Values)
        {
            if (item.xml.id > 23000000)
                item.InvalidNow();
        }
    }

    private void OnGetBuildingInfo(object data)
    {
        ResultBuildingValue result = data as ResultBuildingValue;
        RefreshBuilds(result.blist);
        CloudAlert.Hide();
    }

	private void OnUpGradeBuild(object data)
    {
		XmlBuild xml = mCityModel.GetXmlById(mCityModel.lastUpGradeBuildID);
		if (xml != null)
        {
			UIHomeBuild build = GetBuildByName(xml.key);
			if (build != null)
				build.InvalidNow();
			// Only these three keys send UpdateInfo after an upgrade.
			if (xml.key == "Training" || xml.key == "Storage" || xml.key == "Farm")
			{
				mCityModel.NotifyAnObserver("UpdateInfo");
			}
        }
    }


    private void OnUpdateResource(object data)
    {
        PushResourceValue[] list = data as PushResourceValue[];
        foreach (var item in list)
        {
            //基本对象发生变化 需要重新请求
            if (item.type == "family_id" || item.type == "huid")
            {
                mCityModel.RequsetBuildingInfo();
                // One request covers every change, so the scan stops at the first match.
                return;
            }
        }
    }

    private void OnClickMap(GameObject go)
    {
        BuildMenuPopup.Close();
    }

	public void OnDragMap(GameObject go, Vector2 delta)
    {
		float posX = mBuildTransform.localPosition.x + delta.x;
		float posY = mBuildTransform.localPosition.y + delta.y;
		// A drag is dropped on each axis whose new position would pass half the excess of map over
		// screen. Example: a map 1920 wide and a screen 1280 wide give maxX 320, so at x 310 with
		// delta 20, posX 330 exceeds 320 and x does not move.
		float maxX = (mMapSize.x - Config.RealWidth) / 2;
		float maxY = (mMapSize.y - Config.RealHeight) / 2;
		if (posX < -maxX || posX > maxX)
			delta.x = 0;
		if (posY < -maxY || posY > maxY)
			delta.y = 0;
		mBuildTransform.localPosition += (Vector3)delta;
	}
}
