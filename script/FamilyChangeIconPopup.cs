/*
 * Lets the player pick one picture for each of three badge parts, previews the result, and sends
 * the choice as comma-separated indices. CommitData parses the current badge from iconNum into
 * mChoice. Refresh then rebuilds all three lists and the preview from mChoice, and each accepted
 * click updates mChoice and calls Refresh again. Pictures are marked locked per row by comparing
 * OpenLevel with the view's FamilyLevel.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The family badge: three parts (rows Part1..3), each one of ICON_NUM pictures; the last ones open
    /// with the family level. OK sends the chosen "a,b,c" (RequestFamilyBadge); its reply closes this.
    /// </summary>
    public class FamilyChangeIconPopup
    {
        /// <summary>
        /// Pictures in each part are numbered from 1 to ICON_NUM.
        /// </summary>
        public const int ICON_NUM = 6;
        private global::FamilyChangeIconPopup mView;
        private UIListContent[] mLists = new UIListContent[3];
        /// <summary>
        /// One-based picture index for each part; each part defaults to 1.
        /// </summary>
        private int[] mChoice = { 1, 1, 1 };
        private UIFamilyEM mPreview;

        public FamilyChangeIconPopup(global::FamilyChangeIconPopup view)
        {
            mView = view;
        }

        /// <summary>Family level needed for a picture: the first three are open at once.</summary>
        public static int OpenLevel(int index)
        {
            // Index 4 needs level 2, index 5 needs level 3 and index 6 needs level 4; indices 1 to
            // 3 need level 1.
            return index <= 3 ? 1 : index - 2;
        }

        public void Start()
        {
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_iconTitle");
            UnityHelper.GetLabel(mView.transform, "BtnOK/Label").text = XmlModel.GetLanguage("family_ok");
            UnityHelper.GetLabel(mView.transform, "BtnCancel/Label").text = XmlModel.GetLanguage("family_cancel");
            mPreview = UnityHelper.Get<UIFamilyEM>(mView.transform, "Preview");
            for (int i = 0; i < 3; i++)
            {
                mLists[i] = UnityHelper.Get<UIListContent>(mView.transform, "Part" + (i + 1) + "/List");
                mLists[i].ItemRenderer = AssetManager.LoadAtModule("FamilyIconPartItemRenderer", "Family");
                mLists[i].eventHandler = OnClickIcon;
            }
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnOK").onClick, OnClickOK);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnCancel").onClick, Close);
        }

        public void CommitData()
        {
            // A null iconNum becomes an empty string, which splits into one part and so falls back
            // to the defaults.
            string[] parts = (mView.iconNum ?? string.Empty).Split(',');
            for (int i = 0; i < 3; i++)
            {
                int index;
                // Only a string with exactly three parts is used, and any part that does not parse
                // becomes 1; for example, "2,x,5" gives 2, 1, 5. The values are not range-checked
                // here.
                mChoice[i] = parts.Length == 3 && int.TryParse(parts[i], out index) ? index : 1;
            }
            Refresh();
        }

        private void Refresh()
        {
            for (int i = 0; i < 3; i++)
            {
                ListCollection list = new ListCollection();
                for (int index = 1; index <= ICON_NUM; index++)
                {
                    int lv = OpenLevel(index);
                    // isAccord marks a locked picture, one whose open level is above the family
                    // level. For example, picture 6 (level 4) is locked at family level 3.
                    list.Add(new FamilyIconData { pos = i + 1, index = index, isSelected = mChoice[i] == index, lvOpen = lv, isAccord = lv > mView.FamilyLevel });
                }
                mLists[i].DataProvider = list;
            }
            mPreview.SetData(Badge(), GlobalModel.GetUser().family_name);
        }

        private string Badge()
        {
            // Built in part order; for example, choices 2, 1 and 5 give "2,1,5".
            return mChoice[0] + "," + mChoice[1] + "," + mChoice[2];
        }

        private void OnClickIcon(string type, object data)
        {
            FamilyIconData icon = data as FamilyIconData;
            // A locked picture leaves the choice unchanged and shows the level it needs.
            if (icon.isAccord)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_iconLevel"), icon.lvOpen));
                return;
            }
            // pos is one-based, so part 1 writes mChoice[0].
            mChoice[icon.pos - 1] = icon.index;
            Refresh();
        }

        private void OnClickOK()
        {
            AudioManager.PlayButtonSound();
            // This does not close the popup by itself.
            ModelManager.GetModel<FamilyModel>().RequestFamilyBadge(Badge());
        }

        public void Close()
        {
            global::FamilyChangeIconPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::FamilyChangeIconPopup.mInstance == mView)
            {
                global::FamilyChangeIconPopup.mInstance = null;
            }
        }
    }
}
