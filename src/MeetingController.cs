/*
 * Builds the meeting hall's tabs. The building details, business and formation tabs are always
 * added, and the military tab is added once meetingLevel is at least 60. Below that level the
 * window observes the city model's GetBuildInfo event and adds the tab when an update shows the
 * level has been reached. OnDestroy removes that observer.
 */
using UnityEngine;

public class MeetingController : Window
{
    CityModel mCityModel;

    protected override void InitView()
    {
        mCityModel = ModelManager.GetModel<CityModel>();
        //添加我国营地建筑信息
        AddView(XmlModel.GetLanguage("city_meeting"), "menu_jianzhu", LoadAtModule("BuildDecsView", "City"), false, 0, false);

        //添加我商业信息
        AddView(XmlModel.GetLanguage("city_shang"), "menu_shagnye", Load("MeetingBusinessView"), false, 0, false);

        //添加我阵型信息
        AddView(XmlModel.GetLanguage("city_formation"), "menu_zhenxing", Load("MeetingFormationView"), false, 0, false);
        //添加我军事信息
        if (mCityModel.meetingLevel >= 60)
        {
            AddView(XmlModel.GetLanguage("city_jun"), "menu_junshi", Load("MeetingTecnologyView"), false, 0, false);

        }
        else
        {
            mCityModel.AddObserver("GetBuildInfo", OnUpgradeTown);
        }
    }

    protected override void OnDestroy()
    {
        // The null check covers a window destroyed before InitView ran.
        if (mCityModel != null)
        {
            mCityModel.RemoveObserver("GetBuildInfo", OnUpgradeTown);
        }
        base.OnDestroy();
    }

    void OnUpgradeTown(object data)
    {
        if (mCityModel.meetingLevel >= 60)
        {
            // The observer is removed first so that the tab is added only once.
            mCityModel.RemoveObserver("GetBuildInfo", OnUpgradeTown);
            AddView(XmlModel.GetLanguage("city_jun"), "menu_junshi", Load("MeetingTecnologyView"), false, 0, false);
        }
    }
}
