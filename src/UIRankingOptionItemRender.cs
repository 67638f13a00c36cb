/// <summary>排行榜按钮</summary>

using UnityEngine;

/// <summary>
/// Data for one ranking option button. type selects the localized name key, ranking is the player's
/// place, and isLight selects the highlighted background.
/// </summary>
public class OptionItemValue
{
    public int type;
    public int ranking;                                     //排名
    public bool isLight;                                    //选中状态
}

public class UIRankingOptionItemRender : UIItemRenderer
{
    private UILabel mLblRankingType;                    //排行榜类别
    private UILabel mLblRankingNum;                     //排名数量
    private UILabel mLblRanking;                        //X名

    private UISprite mSprBg;                            //背景

    private OptionItemValue mItemValue;

    protected override void Start()
    {
        //绑定UI接口
        mLblRankingType = UnityHelper.GetLabel(transform, "LblNum");
        mLblRanking = UnityHelper.GetLabel(transform, "LblRanking");
        mLblRankingNum = UnityHelper.GetLabel(transform, "LblRankingNum");
        mSprBg = UnityHelper.GetSprite(transform, "bg");


        UIEventListener.Get(gameObject).onClick = OnChooseItem;

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mItemValue = mData as OptionItemValue;

            // The name key is "ranking_type" plus the type, e.g. type 2 reads "ranking_type2".
            mLblRankingType.text = XmlModel.GetLanguage("ranking_type" + mItemValue.type);
            mLblRanking.text = XmlModel.GetLanguage("ranking_now_ranking");

            //选择选项切换图片
            if (mItemValue.isLight)
            {
                // A lit option uses the red background and every other option the blue one.
                mSprBg.spriteName = "RedMedal";
            }
            else
            {
                mSprBg.spriteName = "BlueMedal";
            }

            // A ranking of 0 means the player has no place in this list, so the number label is
            // cleared.
            if (mItemValue.ranking == 0)
            {
                mLblRankingNum.text = string.Empty;
            }
            else
            {
                mLblRankingNum.text = mItemValue.ranking.ToString();
            }
        }
    }

    private void OnChooseItem(GameObject go)
    {
        if (eventHandler != null)
        {
            // The flag is set on the shared data object only when a handler exists. The sprite
            // changes only when CommitData runs again, and other options' flags are not cleared
            // here.
            mItemValue.isLight = true;
            eventHandler.Invoke("Select", mItemValue);
        }
    }
}
