/*
 * Renders one family row in a matchup list: its name, three crest sprites, and a background chosen
 * by WinSdie. Start hides the crests, and CommitData turns them on only when Family_huId has
 * exactly three comma-separated values. With any other count, their sprite names are cleared but
 * their active state is left unchanged.
 */
using System;
using UnityEngine;

public class UIFamilyTianxiaAgainstItemRenderer : UIItemRenderer
{
    private UILabel mLblName;

    private UISprite mSprBack;

    private UISprite mSprIcon1;

    private UISprite mSprIcon2;

    private UISprite mSprIcon3;

    private UISprite mSprLine;

    protected override void Start()
    {
        this.mLblName = UnityHelper.GetLabel(base.transform, "Name");
        this.mSprBack = UnityHelper.GetSprite(base.transform, "BackGround");
        this.mSprIcon1 = UnityHelper.GetSprite(base.transform, "icon/icon1");
        this.mSprIcon2 = UnityHelper.GetSprite(base.transform, "icon/icon2");
        this.mSprIcon3 = UnityHelper.GetSprite(base.transform, "icon/icon3");
        this.mSprIcon1.gameObject.SetActive(false);
        this.mSprIcon2.gameObject.SetActive(false);
        this.mSprIcon3.gameObject.SetActive(false);
        this.mSprLine = UnityHelper.GetSprite(base.transform, "Line");
        base.Start();
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindBIFigure = mData as BattleTeamAgainstFigureListValue;
            string[] array = bindBIFigure.Family_huId.Split(new char[]
            {
                ','
            });
            this.mLblName.text = bindBIFigure.Family_name;
            if (array.Length == 3)
            {
                this.mSprIcon1.gameObject.SetActive(true);
                this.mSprIcon2.gameObject.SetActive(true);
                this.mSprIcon3.gameObject.SetActive(true);
                // For example, "4,2,7" gives the sprites "1_4", "2_2" and "3_7".
                this.mSprIcon1.spriteName = "1_" + array[0];
                this.mSprIcon2.spriteName = "2_" + array[1];
                this.mSprIcon3.spriteName = "3_" + array[2];
            }
            else
            {
                this.mSprIcon1.spriteName = (this.mSprIcon2.spriteName = (this.mSprIcon3.spriteName = string.Empty));
            }
            // The line is hidden first and shown only for WinSdie 2. Values other than 0, 1 and 2
            // keep the current background sprite.
            this.mSprLine.gameObject.SetActive(false);
            if (bindBIFigure.WinSdie == 0)
            {
                this.mSprBack.spriteName = "panel7";
            }
            else if (bindBIFigure.WinSdie == 1)
            {
                this.mSprBack.spriteName = "panel17";
            }
            else if (bindBIFigure.WinSdie == 2)
            {
                this.mSprBack.spriteName = "panel18";
                this.mSprLine.gameObject.SetActive(true);
            }
        }
    }
}
