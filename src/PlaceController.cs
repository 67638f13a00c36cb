/*
 * Drives the region map of a city. It creates one UIPlaceBuild for each XmlBuild whose id lies
 * strictly between 12000000 and 13000000, keyed from 1 in list order, then requests either the
 * player's own region (when cityData.is_own is 1) or region 1. Each "GetPlaceInfo" notification
 * fills slots by region_pos, hides unmatched ones, updates the page label and restarts a cold-time
 * countdown. Paging uses Back, Next and a page picker, bounded by cityData.max_region; a finished
 * battle or bought protection re-requests the current region. Dragging the map or any building
 * pans the map within its bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaceController : Controller
{
    private Transform mBuildTransform;
    private Dictionary<int, UIPlaceBuild> mBuilds;
    private GameObject mBuildPrefab;

    private GameObject mChange;
    private UIButton mBtnBack;
    private UIButton mBtnNext;
    private UILabel mLbInfo;
    private UISprite mSprInfo;

    private Vector3 mMapSize;

    private BattleModel mBattleModel;
    private PlaceModel mPlaceModel;

    protected override void Start()
    {
        mPlaceModel = ModelManager.GetModel<PlaceModel>();
        mPlaceModel.AddObserver("GetPlaceInfo", GetPlaceInfo);
        // Bought protection is handled like a finished battle: the current region is reloaded.
        mPlaceModel.AddObserver("BuyProtect", OnBattleFinish);

        mBattleModel = ModelManager.GetModel<BattleModel>();
        mBattleModel.AddObserver("Finish", OnBattleFinish);

        mBuildTransform = UnityHelper.Get<Transform>(transform, "BuildScalePanel/BuildTransform");
        // The collider's size is the full map extent used to clamp dragging.
        mMapSize = mBuildTransform.GetComponent<BoxCollider>().size;
        UIEventListener.Get(mBuildTransform.gameObject).onDrag = OnDragMap;
        UIEventListener.Get(mBuildTransform.gameObject).onClick = OnClickMap;

        mBuildPrefab = Load("PlaceBuild");

        mChange = UnityHelper.GetObject(transform, "Change");

        mBtnBack = UnityHelper.GetButton(mChange, "Back");
        EventDelegate.Add(mBtnBack.onClick, delegate() { ChangePage(-1); });

        mBtnNext = UnityHelper.GetButton(mChange, "Next");
        EventDelegate.Add(mBtnNext.onClick, delegate() { ChangePage(1); });

        mLbInfo = UnityHelper.GetLabel(mChange, "Info");

        mSprInfo = UnityHelper.GetSprite(mChange, "Sprite");
        UIEventListener.Get(mSprInfo.gameObject).onClick = OnOpenPagePopup;

        CreatBuilds();

        // cityData must already be set on the model when this controller starts. The second
        // argument is a region: the player's own region if is_own is 1, else region 1.
        int place_id = mPlaceModel.cityData.is_own == 1 ? GlobalModel.GetUser().region_id : 1;
        mPlaceModel.RequestPlaceInfo(mPlaceModel.cityData.place_id, place_id);

        base.Start();
    }

    protected override void OnDestroy()
    {
        if (mPlaceModel != null)
        {
            // Clearing the shared model's list and city means a later screen starts without them;
            // RefreshBuild and StartUpdateTime both handle a null list.
            mPlaceModel.placeList = null;
            mPlaceModel.cityData = null;
            mPlaceModel.RemoveObserver("GetPlaceInfo", GetPlaceInfo);
            mPlaceModel.RemoveObserver("BuyProtect", OnBattleFinish);
        }
        if (mBattleModel != null)
        {
            mBattleModel.RemoveObserver("Finish", OnBattleFinish);
        }
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
    }

    private void CreatBuilds()
    {
        mBuilds = new Dictionary<int, UIPlaceBuild>();
        List<XmlBuild> all = XmlModel.GetAll<XmlBuild>();
        int index = 0;
        foreach (XmlBuild xml in all)
        {
            // Keys are 1-based and are compared with PlaceValue.region_pos in RefreshBuild.
            if (xml.id > 12000000 && xml.id < 13000000)
            {
                index++;
                mBuilds.Add(index, CreateBuild(xml));
            }
        }
    }

    private UIPlaceBuild CreateBuild(XmlBuild xml)
    {
        GameObject go = Instantiate(mBuildPrefab) as GameObject;
        go.transform.parent = mBuildTransform;
        go.transform.localScale = Vector3.one;

        go.transform.localPosition = new Vector3(xml.x, xml.y);
        go.name = xml.key;

        // add drag event
        UIEventListener.Get(go).onDrag = OnDragMap;

        UIPlaceBuild build = go.GetComponent<UIPlaceBuild>();
        build.xml = xml;

        return build;
    }

    /// <summary>
    /// 刷新建筑
    /// </summary>
    /// <param name="list"></param>
    private void RefreshBuild(PlaceValue[] list)
    {
        // A null list hides the paging bar here and every slot in the loop below.
        mChange.SetActive(list != null);
        bool hideBuild;
        foreach (int pos in mBuilds.Keys)
        {
            hideBuild = true;
            if (list != null)
            {
                foreach (PlaceValue place in list)
                {
                    if (pos == place.region_pos)
                    {
                        mBuilds[pos].Data = place;
                        hideBuild = false;
                        break;
                    }

                }
            }
            mBuilds[pos].gameObject.SetActive(!hideBuild);
        }

        RefreshPage();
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
        // Each axis is checked on its own. maxX is half the amount by which the map exceeds the
        // screen width: with a map 2000 wide and RealWidth 1000 it is 500, so a position of 480
        // plus a delta of 30 would reach 510, and the x movement is dropped while y can still
        // move.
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

    private void GetPlaceInfo(object data)
    {
        // Reads the list stored on the model, which may be null.
        RefreshBuild(mPlaceModel.placeList);
        StartUpdateTime();

        CloudAlert.Hide(null, 0.7f);
    }

    private void StartUpdateTime()
    {
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        // No timer is added for a null list, since UpdateTime walks placeList without a null
        // check.
        if (mPlaceModel.placeList != null)
        {
            UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1, -1);
        }
    }

    private void UpdateTime()
    {
        // Each tick lowers every region's cold_time by one, floored at 0; UIPlaceBuild tints empty
        // slots while it is positive.
        foreach (PlaceValue place in mPlaceModel.placeList)
        {
            place.cold_time--;
            if (place.cold_time <= 0)
            {
                place.cold_time = 0;
            }
        }
    }

    private void OnBattleFinish(object data)
    {
        // curRegion here is the region of the last successful reply.
        mPlaceModel.RequestPlaceInfo(mPlaceModel.cityData.place_id, mPlaceModel.curRegion);
    }

    private void ChangePage(int num)
    {
        int curRegion = mPlaceModel.curRegion + num;
        // For example, with max_region 8, Next on region 8 and Back on region 1 send nothing.
        if (curRegion < 1 || curRegion > mPlaceModel.cityData.max_region)
        {
            return;
        }
        mPlaceModel.RequestPlaceInfo(mPlaceModel.cityData.place_id, curRegion);
    }

    private void RefreshPage()
    {
        XmlBuild xml = XmlModel.Get<XmlBuild>(mPlaceModel.cityData.place_id);
        mLbInfo.text = xml.name + "\n" + mPlaceModel.curRegion + "/" + mPlaceModel.cityData.max_region;
    }

    private void OnOpenPagePopup(GameObject go)
    {
        // The picker's callback receives PlacePageData and jumps straight to its page.
        PlacePagePopup.Show(ChangeOtherPage, null);
    }

    private void ChangeOtherPage(object data)
    {
        PlacePageData pageData = data as PlacePageData;
        mPlaceModel.RequestPlaceInfo(mPlaceModel.cityData.place_id, pageData.page);
    }
}
