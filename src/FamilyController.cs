/*
 * Builds the tabbed family window. The list tab is always added first. The info, tech and activity
 * tabs are added only while the user belongs to a family, and that case opens on tab 1. Two model
 * observers drive changes at run time. A successful family creation opens the badge popup, and the
 * chosen badge is sent through the model. A resource push that changes family_id rebuilds the
 * tabs. OnDestroy unregisters both observers and sets the model's four animation flags back to
 * true.
 */
using UnityEngine;

public class FamilyController : Window
{
    private FamilyModel mModel;

    private GlobalModel mGlobalModel; 

    protected override void InitView()
    {
        mModel = ModelManager.GetModel<FamilyModel>();

        mGlobalModel = ModelManager.GetModel<GlobalModel>();

        mModel.AddObserver("createFamilySucceed", OnOpenChangeIconWin);

        mGlobalModel.AddObserver("UpdateResource", OnChangeSelected);

        //按钮

        AddView(XmlModel.GetLanguage("family_view1"), "menu_lianmengliebiao", Load("FamilyGroupView"), false, 0, true);
        // A family_id of 0 means no family, so only the list tab exists.
        if (GlobalModel.GetUser().family_id != 0)
        {
            AddView(XmlModel.GetLanguage("family_view2"), "menu_lianmengxinxi", Load("FamilySelfView"), false, 0, true);
            AddView(XmlModel.GetLanguage("family_view3"), "menu_lianmengkeji", Load("FamilyTechView"), false, 0, true);
            AddView(XmlModel.GetLanguage("family_view4"), "menu_lianmenghuodong", Load("FamilyActivityView"), false, 0, true);

            // Index 1 is the first tab after the list, the family info view.
            selectIndex = 1;
        }
    }

    //更新用户资源,同时进入或者退出联盟的时候 
    private void OnChangeSelected(object data)
    {
        PushResourceValue[] userResource = data as PushResourceValue[];

        for (int i = 0; i < userResource.Length; i++)
        {
            // Only family_id entries cause a rebuild. Other resource types in the same push are
            // ignored.
            if (userResource[i].type == "family_id")
            {
                //清空数据
                ClearView();
                //按钮
                AddView(XmlModel.GetLanguage("family_view1"), "menu_lianmengliebiao", Load("FamilyGroupView"), false, 0, true);
                
                // A nonzero value means the user joined a family. The three family tabs come back
                // and the info tab is selected.
                if (userResource[i].value != 0)
                {
                    AddView(XmlModel.GetLanguage("family_view2"), "menu_lianmengxinxi", Load("FamilySelfView"), false, 0, true);
                    AddView(XmlModel.GetLanguage("family_view3"), "menu_lianmengkeji", Load("FamilyTechView"), false, 0, true);
                    AddView(XmlModel.GetLanguage("family_view4"), "menu_lianmenghuodong", Load("FamilyActivityView"), false, 0, true);
                    RefreshView(1);
                }
                else
                {
                    // On leaving, the view falls back to the list tab, the user's huid is cleared,
                    // and building info is requested again.
                    RefreshView(0);

                    mGlobalModel.User.huid = string.Empty;

                    ModelManager.GetModel<CityModel>().RequsetBuildingInfo();//发送请求
                }
            }
        }
    }

    //打开更改徽标的窗口
    private void OnOpenChangeIconWin(object data)
    {
        string leagueName = data.ToString();

        // The popup's result is routed to OnChangeIcon, which sends it on as the badge choice.
        FamilyChangeIconPopup.Show(leagueName, 1, new EventHandler(OnChangeIcon), null);
    }

    //改变联盟旗帜
    private void OnChangeIcon(object data)
    {
        // Whatever the popup returns is turned into a string and sent as the badge index.
        string badgeIndex = data.ToString();

        mModel.RequestFamilyBadge(badgeIndex);
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (mGlobalModel != null)
        {
            mGlobalModel.RemoveObserver("UpdateResource", OnChangeSelected);
        }
        if (mModel != null)
        {
            mModel.RemoveObserver("createFamilySucceed", OnOpenChangeIconWin);
        }

        // The four flags are reset after the observers are removed.
        mModel.isAnimate1 = true;
        mModel.isAnimate2 = true;
        mModel.isAnimate3 = true;
        mModel.isAnimate4 = true;
    }
}
