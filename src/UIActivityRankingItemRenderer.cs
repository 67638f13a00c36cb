/*
 * Renders one ranking row from a string. Start looks up the rank label, the background and three
 * reward slots, each with a label, an item renderer and a sprite. CommitData splits the data into
 * rank text, reward list and row number, stripes the background by row parity and fills up to
 * three slots through SetReward. Clicking an item slot opens the item description popup.
 */
using UnityEngine;
using System;

public class UIActivityRankingItemRenderer : UIItemRenderer
{
    private UILabel mLblRanking;
    private GameObject[] mReward;
    private UILabel[] mLblText;
    private UIItemItemRenderer[] mItem;
    private UISprite[] mSpr;
    private UISprite mSprBg;

    protected override void Start ()
    {
        mLblRanking = UnityHelper.GetLabel (transform, "Lbl");
        // Exactly three reward slots exist, named Reward0 to Reward2, so at most three rewards can
        // be shown.
        mReward = new GameObject[3];
        mLblText = new UILabel[3];
        mItem = new UIItemItemRenderer[3];
        mSpr = new UISprite[3];
        for(int i=0;i<3;i++){
            mReward[i] = UnityHelper.GetObject (transform, "Reward"+i);
            mLblText[i] = UnityHelper.GetLabel (mReward[i], "Lbl");
            mItem[i] = UnityHelper.GetObject (mReward[i], "ItemItemRender").GetComponent<UIItemItemRenderer>();
            mSpr[i] = UnityHelper.GetSprite (mReward[i], "Spr");
            mItem[i].eventHandler = OpenEquipInfo;
        }
        mSprBg = UnityHelper.GetSprite (transform, "Bg");
        base.Start ();
    }

    protected override void CommitData ()
    {
        if (mData != null) {
            // Expected form is "rank#rewards_row", e.g. "3#1:0:500,7:1001:2_4". Row 4 is even, so
            // the background shows; the label reads 3; and the rewards become "1:0:500" and
            // "7:1001:2".
            string[] dt = ((string)mData).Split('_');
            if(int.Parse(dt[1]) % 2 == 1){
                mSprBg.gameObject.SetActive(false);
            }else{
                mSprBg.gameObject.SetActive(true);
            }
            string[] txts = dt[0].Split('#');
            mLblRanking.text = txts[0];
            string[] rewards = txts[1].Split(',');
            for(int i=0;i<3;i++){
                // Slots past the reward count are hidden, and rewards beyond the third are
                // ignored.
                if(rewards.Length > i){
                    mReward[i].gameObject.SetActive(true);
                    SetReward(mItem[i], mSpr[i], mLblText[i], rewards[i]);
                }else{
                    mReward[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void SetReward(UIItemItemRenderer item, UISprite spr, UILabel total, string value){
        // Each reward is "type:id:count". Types 7 and 21 show the item renderer with data "7,id,1"
        // in place of the sprite. Types 1–6 and 9–18 pick a fixed sprite name, with 1 and 5
        // sharing one, and any other type keeps the sprite's current name. The count label is
        // always "x" plus the third field, e.g. "x500".
        string[] dt = value.Split(':');
        item.gameObject.SetActive (false);
        spr.gameObject.SetActive (true);
        if(dt[0].Equals("1")){
            spr.spriteName = "D";
        }else if(dt[0].Equals("2")){
            spr.spriteName = "G";
        }else if(dt[0].Equals("3")){
            spr.spriteName = "W";
        }else if(dt[0].Equals("4")){
            spr.spriteName = "F";
        }else if(dt[0].Equals("5")){
            spr.spriteName = "D";
        }else if(dt[0].Equals("6")){
            spr.spriteName = "FR";
        }else if(dt[0].Equals("7")){
            item.gameObject.SetActive (true);
            spr.gameObject.SetActive (false);
            item.Data = "7,"+dt[1]+",1";
            total.text = "x" + dt[2];
        }else if(dt[0].Equals("9")){
            spr.spriteName = "GX";
        }else if(dt[0].Equals("10")){
            spr.spriteName = "LJ";
        }else if(dt[0].Equals("11")){
            spr.spriteName = "ZJ";
        }else if(dt[0].Equals("12")){
            spr.spriteName = "HJ";
        }else if(dt[0].Equals("13")){
            spr.spriteName = "TZ";
        }else if(dt[0].Equals("14")){
            spr.spriteName = "YZ";
        }else if(dt[0].Equals("15")){
            spr.spriteName = "HZ";
        }else if(dt[0].Equals("16")){
            spr.spriteName = "E";
        }else if(dt[0].Equals("17")){
            spr.spriteName = "HE";
        }else if(dt[0].Equals("18")){
            spr.spriteName = "O";
        }else if(dt[0].Equals("21")){
            item.gameObject.SetActive (true);
            spr.gameObject.SetActive (false);
            item.Data = "7,"+dt[1]+",1";
            total.text = "x" + dt[2];
        }
        total.text = "x" + dt[2];
    }

    void OpenEquipInfo(string type, object data){
        // Reads the id from the second field of the "7,id,1" string set in SetReward.
        string[] dt = ((string)data).Split(',');
        ItemDescPopup.Show (int.Parse(dt[1]), null);
    }
}
