/*
 * Draws one row of a matchup report: each side's family name and three-part emblem, a win marker
 * on the winning side, and a line moved toward that side. The row's data is a
 * BattleTeamReportListValue. Clicking anywhere on the row sends "gotoBattle" with that value to
 * the list's eventHandler.
 */
using System;

public class UIFamilyTianxiaAgainstVSItemRenderer : UIItemRenderer
{
        private UILabel mLblLeftName;
        private UISprite mSprLeftIcon1;
        private UISprite mSprLeftIcon2;
        private UISprite mSprLeftIcon3;
        private UISprite mSprLeftWin;

        private UILabel mLblRightName;
        private UISprite mSprRightIcon1;
        private UISprite mSprRightIcon2;
        private UISprite mSprRightIcon3;
        private UISprite mSprRightWin;

        private UISprite mSprLine;

        protected override void Start()
        {
            
            mLblLeftName = UnityHelper.GetLabel(transform, "Left/Name");
            mSprLeftIcon1 = UnityHelper.GetSprite(transform, "Left/Icon/icon1");
            mSprLeftIcon2 = UnityHelper.GetSprite(transform, "Left/Icon/icon2");
            mSprLeftIcon3 = UnityHelper.GetSprite(transform, "Left/Icon/icon3");
            mSprLeftWin = UnityHelper.GetSprite(transform, "Left/Win");

            mLblRightName = UnityHelper.GetLabel(transform, "Right/Name");
            mSprRightIcon1 = UnityHelper.GetSprite(transform, "Right/Icon/icon1");
            mSprRightIcon2 = UnityHelper.GetSprite(transform, "Right/Icon/icon2");
            mSprRightIcon3 = UnityHelper.GetSprite(transform, "Right/Icon/icon3");
            mSprRightWin = UnityHelper.GetSprite(transform, "Right/Win");

            // The listener sits on the row's own GameObject, so a tap anywhere on the row triggers
            // OnPlayBattle.
            UIEventListener.Get(gameObject).onClick = OnPlayBattle;

            mSprLine = UnityHelper.GetSprite(transform, "Line");

            base.Start();
        }

        private void OnPlayBattle(UnityEngine.GameObject go)
        {
            eventHandler("gotoBattle", mData);
        }
        protected override void CommitData()
        {
            if (mData != null)
            {
                // mData must be a BattleTeamReportListValue; the as cast yields null for any other
                // type.
                BattleTeamReportListValue value = mData as BattleTeamReportListValue;

                mLblLeftName.text = value.Ak_family_name;

                // The emblem id string must split into exactly three comma-separated parts, and
                // each part is prefixed with its slot number to form a sprite name: "5,2,7" gives
                // "1_5", "2_2" and "3_7". Any other count, such as "5,2", blanks all three icons.
                string[] leftSprIcon = value.Ak_family_huId.Split(',');
                if (leftSprIcon.Length == 3)
                {
                    mSprLeftIcon1.spriteName ="1_"+ leftSprIcon[0];
                    mSprLeftIcon2.spriteName ="2_"+ leftSprIcon[1];
                    mSprLeftIcon3.spriteName = "3_"+leftSprIcon[2];
                }
                else
                {
                    mSprLeftIcon1.spriteName = mSprLeftIcon3.spriteName = mSprLeftIcon2.spriteName = string.Empty;
                }

                mLblRightName.text = value.Df_family_name;
                string[] rightSprIcon = value.Df_family_huId.Split(',');
                if (rightSprIcon.Length == 3)
                {
                    mSprRightIcon1.spriteName = "1_"+rightSprIcon[0];
                    mSprRightIcon2.spriteName ="2_"+ rightSprIcon[1];
                    mSprRightIcon3.spriteName = "3_"+rightSprIcon[2];
                }
                else
                {
                    mSprRightIcon1.spriteName = mSprRightIcon3.spriteName = mSprRightIcon2.spriteName = string.Empty;
                }

                // Win_side 1 marks the left side and moves the line to x 193; 2 marks the right
                // side and moves it to x -138. Any other value leaves both markers and the line as
                // they were last set.
                if (value.Win_side == 1)
                {
                    mSprLeftWin.gameObject.SetActive(true);
                    mSprRightWin.gameObject.SetActive(false);

                    mSprLine.transform.localPosition = new UnityEngine.Vector3(193, 0);      
                }
                else if (value.Win_side == 2)
                {
                    mSprLeftWin.gameObject.SetActive(false);
                    mSprRightWin.gameObject.SetActive(true);

                    mSprLine.transform.localPosition = new UnityEngine.Vector3(-138, 0);  
                }
            }
        }
}
