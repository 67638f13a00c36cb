/*
 * A window with one tab, the "BuildDecsView" prefab loaded from the City module and titled by the
 * "city_storage" language key.
 */
using UnityEngine;

public class StorageController : Window
{
    public StorageController()
    {

    }

    protected override void InitView()
    {
        AddView(
            XmlModel.GetLanguage("city_storage"),
            "menu_jianzhu",
            this.LoadAtModule("BuildDecsView", "City"),
            false,
            0,
            false);
    }
}
