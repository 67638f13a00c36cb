/*
 * Bag window with five tabs whose labels come from language keys. Tab changes forward the tab
 * index, and destruction forwards the call, through CallMethod by name.
 */
using UnityEngine;

public class BagController : Window
{

    protected override void ChangeSelect(TabData data)
    {
        base.ChangeSelect(data);
        CallMethod("ChangeSelect", data.index);
    }

    protected override void InitView()
    {
        AddView(XmlModel.GetLanguage("bag_all"), "menu_quanbu", null);
        AddView(XmlModel.GetLanguage("bag_equip"), "menu_zhuangbei", null);
        AddView(XmlModel.GetLanguage("bag_skill"), "menu_jineng", null);
        AddView(XmlModel.GetLanguage("bag_item"), "menu_daoju", null);
        AddView(XmlModel.GetLanguage("bag_drug"), "menu_yaoji", null);
    }

    void OnDestroy()
    {
        base.CallMethod("OnDestroy", null);
    }
                      
}
