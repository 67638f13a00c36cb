using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// What a building's menu entries do (ids of XmlBuild.menu): 1 shows or hides the building's
    /// info (the menu stays), 2 opens the building's window on its upgrade tab, 3 on its own work
    /// (tab 1), 4 opens a building without an upgrade tab, 5 the collect tab of the process window.
    /// </summary>
    public class BuildMenuPopup
    {
        private global::BuildMenuPopup mView;

        public BuildMenuPopup(global::BuildMenuPopup view)
        {
            mView = view;
        }

        public void Start()
        {
        }

        public void OnClickItem(string type, object data)
        {
            XmlBuild xml = mView.mXml;
            switch (type)
            {
                case "1":
                    GameObject info = UnityHelper.GetObject(mView.transform, "Info");
                    info.SetActive(!info.activeSelf);
                    mView.InvalidNow();
                    break;
                case "2":
                case "4":
                    Window.Show(xml.key, 0);
                    break;
                case "3":
                    Window.Show(xml.key, 1);
                    break;
                case "5":
                    Window.Show("Process", 0);
                    break;
            }
        }
    }
}
