/*
 * Draws one row of a matchup list from a BattleTeamReportListData, which wraps the report in value
 * and the row's position in index. The row shows each side's family name and three-part emblem,
 * marks the winner, and moves a line toward the winning side. A background strip appears on even
 * rows. Clicking the row sends the unwrapped report with "gotoBattle" to eventHandler.
 */
using System;

public class UIFamilyTianxiaAgainstVSMoveItemRenderer : UIItemRenderer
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

        private UISprite mSprBack;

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

            // BackGround is switched on or off per row in CommitData to stripe alternate rows.
            mSprBack = UnityHelper.GetSprite(transform, "BackGround");

            UIEventListener.Get(gameObject).onClick = OnPlayBattle;

            mSprLine = UnityHelper.GetSprite(transform, "Line");
            

            base.Start();
        }

        private void OnPlayBattle(UnityEngine.GameObject go)
        {
            // The wrapper is unpacked here, so the handler receives the BattleTeamReportListValue
            // and not the index that comes with it.
            eventHandler("gotoBattle", (mData as BattleTeamReportListData).value);
        }
        protected override void CommitData()
        {
            if (mData != null)
            {
                BattleTeamReportListData data = mData as BattleTeamReportListData;
                mLblLeftName.text = data.value.Ak_family_name;
                // The emblem string must split into exactly three comma-separated parts: "3,1,4"
                // becomes "1_3", "2_1" and "3_4". Any other count blanks all three icons.
                string[] leftSprIcon = data.value.Ak_family_huId.Split(',');
                if (leftSprIcon.Length == 3)
                {
                    mSprLeftIcon1.spriteName = "1_" + leftSprIcon[0];
                    mSprLeftIcon2.spriteName = "2_"+leftSprIcon[1];
                    mSprLeftIcon3.spriteName = "3_"+leftSprIcon[2];
                }
                else
                {
                    mSprLeftIcon1.spriteName = mSprLeftIcon3.spriteName = mSprLeftIcon2.spriteName = string.Empty;
                }

                mLblRightName.text = data.value.Df_family_name;
                string[] rightSprIcon = data.value.Df_family_huId.Split(',');
                if (rightSprIcon.Length == 3)
                {
                    mSprRightIcon1.spriteName = "1_"+rightSprIcon[0];
                    mSprRightIcon2.spriteName = "2_" + rightSprIcon[1];
                    mSprRightIcon3.spriteName = "3_"+rightSprIcon[2];
                }
                else
                {
                    mSprRightIcon1.spriteName = mSprRightIcon3.spriteName = mSprRightIcon2.spriteName = string.Empty;

                }

                // Win_side 1 shows the left marker with the line at x 190; 2 shows the right
                // marker with the line at x -148. Other values change neither marker nor line.
                if (data.value.Win_side == 1)
                {
                    mSprLeftWin.gameObject.SetActive(true);
                    mSprRightWin.gameObject.SetActive(false);

                    mSprLine.transform.localPosition = new UnityEngine.Vector3(190, 0);
                }
                else if (data.value.Win_side == 2)
                {
                    mSprLeftWin.gameObject.SetActive(false);
                    mSprRightWin.gameObject.SetActive(true);

                    mSprLine.transform.localPosition = new UnityEngine.Vector3(-148, 0);  
                }

                // Even indexes show the strip and odd ones hide it, so rows 0, 2 and 4 have a
                // background and rows 1, 3 and 5 do not.
                if (data.index % 2 == 0)
                {
                    mSprBack.gameObject.SetActive(true);
                }
                else
                {
                    mSprBack.gameObject.SetActive(false);
                }
            }
        }
}
