/*
 * Builds the market window's tabs. The building details, weapon shop and trading post tabs are
 * always added. The munitions tab is added only once the user's level reaches the open_point of
 * the Arms entry.
 */
using UnityEngine;

public class MarketController : Window
{

    protected override void InitView()
    {
        //添加我国营地建筑信息
        AddView(XmlModel.GetLanguage("marker_market"), "menu_jianzhu", LoadAtModule("BuildDecsView", "City"), false, 0, false);
        AddView(XmlModel.GetLanguage("marker_weapon"), "menu_wuqidian", Load("MarketWeaponView"), false, 0, false);

        AddView(XmlModel.GetLanguage("marker_trading_title"), "menu_jiaoyisuo", Load("MarketTradingView"), false, 0, false);
        
        // For example, with an open_point of 20, a level 19 user gets three tabs.
        if (GlobalModel.GetUser().level >= ModelManager.GetModel<CityModel>().GetXmlByName("Arms").open_point)
        {
            AddView(XmlModel.GetLanguage("marker_arms"), "menu_junhuoshagn", Load("MarketArmsView"), false, 0, false);
        }
    }
}
