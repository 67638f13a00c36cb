/*
 * Builds the daily activities window. InitView looks up a fixed set of module entries in the city
 * model and keeps only those that exist. It hands them to a list view and sends each row's click
 * to the module manager.
 */
using UnityEngine;

public class DailyController : Window
{
    private UIListContent mList;
    private ListCollection mListCollection;

    private CityModel mCityModel;
    protected override void InitView()
    {
        HideTab();
        mCityModel = ModelManager.GetModel<CityModel>();
        mList = UnityHelper.Get<UIListContent>(transform, "View/ScrollView/ListContent");
        mList.ItemRenderer = Load("DailyItemRender");
        // Rows report back through OnClickButton with an event type string and the row's data.
        mList.eventHandler = this.OnClickButton;
        mListCollection = new ListCollection();
        mLbTitle.text = mCityModel.GetXmlByName("Daily").name;
        //竞技场
        AddButton("Arena");
        //地下宫殿
        AddButton("UnderPalace");
        AddButton("WorldBoss");
        AddButton("Treasury");
        mList.DataProvider = mListCollection;
        //立即刷新一次
        mList.InvalidAnimateNow(2);
    }

    /// <summary>
    /// 添加一个按钮
    /// </summary>
    /// <param name="module"></param>
    protected void AddButton(string module)
    {
        // A module with no entry in the city model is skipped, so the list shows only configured
        // modules.
        XmlBuild xml = mCityModel.GetXmlByName(module);
        if (xml != null)
        {
            mListCollection.Add(xml);
        }
    }

    /// <summary>
    /// 点中按钮
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    private void OnClickButton(string type, object data)
    {
        if (type == "Click")
        {
            XmlBuild xml = data as XmlBuild;
            // The second argument is false only for UnderPalace; every other module passes true.
            ModuleManager.Show(xml.key, xml.key != "UnderPalace");
        }
    }
}
