/*
 * A window with two tabs, the holy water view and the summon view, each loaded with Load and
 * titled from a language key.
 */
using UnityEngine;
using LitJson;

public class TavernController : Window
{
    public TavernController()
    {

    }

    protected override void InitView()
    {
        AddView(XmlModel.GetLanguage("tavern_holy_water"), "menu_shengshui", Load("TavernHolyWaterView"), false, 0, true);
        AddView(XmlModel.GetLanguage("tavern_summon"), "menu_zhaohuan", Load("TavernSummonView"), false, 0, true);
    }


}
