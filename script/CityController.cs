using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The city HUD: opens the town map first, sends navigation clicks to their modules, keeps the
    /// town/world toggle and the "More" menu, and shows the badges once the city exists.
    /// </summary>
    public class CityController
    {
        private global::CityController mView;
        private GlobalModel mGlobalModel;
        private GameObject mMoreMenu;
        private bool mNoWorld;

        public CityController(global::CityController view)
        {
            mView = view;
        }

        public void Start()
        {
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mMoreMenu = UnityHelper.GetObject(mView.transform, "AnchorBottomRight/MoreMenu");

            foreach (GameObject go in mView.mNavigations)
            {
                UIEventListener.Get(go).onClick = OnClickNavigation;
            }

            // Nothing else shows the first map: the town is where the player arrives.
            ModuleManager.Show("Home", false);
            RefreshButton();
        }

        private void OnClickNavigation(GameObject go)
        {
            AudioManager.PlayButtonSound();
            mView.OpenModuleByName(go.name);
        }

        public void OpenModuleByName(string name)
        {
            if (name == "More")
            {
                mMoreMenu.SetActive(!mMoreMenu.activeSelf);
                return;
            }
            mMoreMenu.SetActive(false);

            // The maps replace each other beneath the windows; everything else is a window over them.
            ModuleManager.Show(name, true);
            if (ModuleManager.DragModules.Contains(name) && ModuleManager.CurDrag != null)
            {
                RefreshToggle(ModuleManager.CurDrag.name);
            }
        }

        public void RefreshButton()
        {
            GameObject sevenDay = mView.GetNavigationByName("SevenDay");
            if (sevenDay != null)
            {
                sevenDay.SetActive(mGlobalModel.isOpenSevenDay);
            }
            RefreshToggle(ModuleManager.CurDrag != null ? ModuleManager.CurDrag.name : "Home");
            mGlobalModel.CheckAllFlag();
        }

        /// <summary>
        /// On the town the toggle offers the world, elsewhere it offers the way home.
        /// </summary>
        private void RefreshToggle(string map)
        {
            mView.GetNavigationByName("Home").SetActive(map != "Home");
            mView.GetNavigationByName("World").SetActive(map == "Home" && !mNoWorld);
        }

        /// <summary>While the guide leads (it hides the toggle), the toggle offers no way to the world; the way home stays.</summary>
        public void HideCityToggle()
        {
            mNoWorld = true;
            mView.GetNavigationByName("World").SetActive(false);
        }

        public void ShowCityToggle()
        {
            mNoWorld = false;
            RefreshToggle(ModuleManager.CurDrag != null ? ModuleManager.CurDrag.name : "Home");
        }

        public void OnDestroy()
        {
            mGlobalModel = null;
        }
    }
}
