/*
 * Lists the player's free actions. Start subscribes to CityModel's "FreeActions" notification,
 * requests the data and sets up a tiled list. Each reply replaces the whole list. Clicking a row
 * opens the module that matches the row's action type.
 */
using UnityEngine;

public class ProcessFreeActionsController : Script
{
    private CityModel mModel;
    private UIListLayoutTiled mListContent;
    

    protected override void Start()
    {
        mModel = ModelManager.GetModel<CityModel>();
        mModel.AddObserver("FreeActions", GetDataCallBack);
        mModel.RequestFreeActions();

        mListContent = UnityHelper.Get<UIListLayoutTiled>(transform, "BuildScrollView/ListContent");
        mListContent.ItemRenderer = AssetManager.LoadAtModule("ProcessBuildItemRenderer", "Process");
        mListContent.EventHandler = new TypeEventHandler(GoToView);

        base.Start();

    }

    private void OnDestroy()
    {
        if (mModel != null)
        {
            mModel.RemoveObserver("FreeActions", GetDataCallBack);
        }
    }

    private void GetDataCallBack(object data)
    {
        FreeBuildActionListValue[] freeActionValue = data as FreeBuildActionListValue[];

        ListCollection collection = new ListCollection();

        // The array is copied into a ListCollection, the type the list takes as its data provider.
        // Each reply replaces the previous contents instead of adding to them.
        for (int i = 0; i < freeActionValue.Length; i++)
        {
            collection.Add(freeActionValue[i]);
        }

        mListContent.DataProvider = collection;
        mListContent.InvalidAnimateNow();
    }

    private void GoToView(string type, object data)
    {
        FreeBuildActionListValue freeActionValue = data as FreeBuildActionListValue;

        // Codes 1 to 6 match the names drawn by UIProcessBuildItemRenderer, and any other code
        // does nothing.
        switch (freeActionValue.type)
        {
            case 1:
                ModuleManager.Show("Expedition");
                break;
            case 2:
                ModuleManager.Show("Mine");
                break;
            case 3:
                ModuleManager.Show("Arena");
                break;
            case 4:
                ModuleManager.Show("UnderPalace");
                break;
            case 5:
                ModuleManager.Show("Alchemy");
                break;
            case 6:
                ModuleManager.Show("Treasury");
                break;
            default:
                break;
        }
    }
}
