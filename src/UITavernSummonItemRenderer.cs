/*
 * Renders one hero card in the tavern summon list from a GeneralsItemValue. CommitData reads the
 * hero's XmlHero config and fills the body, up to three attribute lines with star rows, one or two
 * price tags, a selection mark and a summon-level hint. Prices come from '|'-separated config
 * strings and are replaced by the star-up cost once the hero's status is 1. Clicking the card
 * raises "clickTavernSummonItem" with its data for the list's owner.
 */
using UnityEngine;
using LitJson;

public class UITavernSummonItemRenderer : UIItemRenderer
{
    private UILabel mLblPrice;
    private UILabel mLblPrice1;
    private UILabel mLblSummonLv;
    private UISprite mSpPriceBg;
    private UISprite mSpPriceBg1;
    private UISprite mSpSelect;

    /// <summary>
    /// Star sprites for the three attribute rows; RefreshStar activates a leading run of each
    /// array.
    /// </summary>
    public UISprite[] stars1;
    public UISprite[] stars2;
    public UISprite[] stars3;
    private UIGrid mGrid1;
    private UIGrid mGrid2;
    private UIGrid mGrid3;
    private UILabel mLblDetail1;
    private UILabel mLblDetail2;
    private UILabel mLblDetail3;

    private UIHeroBodyItemRenderer mBody;
    private TavernModel mModel;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<TavernModel>();
        mLblPrice = UnityHelper.GetLabel(this.transform, "Price/lbPrice");
        mLblPrice1 = UnityHelper.GetLabel(this.transform, "Price1/lbPrice");
        mLblSummonLv = UnityHelper.GetLabel(this.transform, "Body/summonLv");
        mSpPriceBg = UnityHelper.GetSprite(this.transform, "Price");
        mSpPriceBg1 = UnityHelper.GetSprite(this.transform, "Price1");
        mSpSelect = UnityHelper.GetSprite(this.transform, "isSelect");
        mBody = UnityHelper.Get<UIHeroBodyItemRenderer>(this.transform, "Body");

        mGrid1 = UnityHelper.Get<UIGrid>(this.transform, "Add/Star1");
        mGrid2 = UnityHelper.Get<UIGrid>(this.transform, "Add/Star2");
        mGrid3 = UnityHelper.Get<UIGrid>(this.transform, "Add/Star3");
        mLblDetail1 = UnityHelper.GetLabel(this.transform, "Add/Add1");
        mLblDetail2 = UnityHelper.GetLabel(this.transform, "Add/Add2");
        mLblDetail3 = UnityHelper.GetLabel(this.transform, "Add/Add3");

        UIEventListener.Get(this.gameObject).onClick = OnClickItem;
        base.Start();
    }


    protected override void CommitData()
    {
        if (mData != null)
        {
            GeneralsItemValue data = mData as GeneralsItemValue;
            mBody.Data = data.hero;
            XmlHero hero = XmlModel.Get<XmlHero>(data.hero.hero_id);
            string[] cost = hero.cost_crystal.Split('|');
            // details_client holds '|'-separated entries of three '_' fields: the second is the
            // label text and the third the star count. For example, "x_Attack_3" shows Attack with
            // three stars. Entries with a different field count, or beyond the third, are skipped.
            string[] details = hero.details_client.Split('|');
            //初始化英雄属性
            for (int i = 0; i < details.Length; i++)
            {
                string[] strs = details[i].Split('_');
                if (strs.Length == 3)
                {
                    switch (i)
                    {
                        case 0:
                            mLblDetail1.text = strs[1];
                            RefreshStar(mGrid1, stars1, int.Parse(strs[2]));
                            break;
                        case 1:
                            mLblDetail2.text = strs[1];
                            RefreshStar(mGrid2, stars2, int.Parse(strs[2]));
                            break;
                        case 2:
                            mLblDetail3.text = strs[1];
                            RefreshStar(mGrid3, stars3, int.Parse(strs[2]));
                            break;
                        default:
                            break;
                    }
                }
            }
            // Each cost entry is currency_amount. A currency field of "10" picks sprite
            // "35000010", and any other value picks "35000011". A hero with status 0 shows price
            // "0" regardless.
            string[] price = cost[0].Split('_');
            if (price[0] == "10")
            {
                mSpPriceBg.spriteName = "35000010";
            }
            else
            {
                mSpPriceBg.spriteName = "35000011";
            }
            if (data.hero.status == 0)
            {
                mLblPrice.text = "0";
            }
            else
            {
                mLblPrice.text = price[1];
            }

            // The second price tag is filled only when there are exactly two cost entries;
            // otherwise it is left unchanged.
            if (cost.Length == 2)
            {
                string[] price1 = cost[1].Split('_');
                if (price1[0] == "10")
                {
                    mSpPriceBg1.spriteName = "35000010";
                }
                else
                {
                    mSpPriceBg1.spriteName = "35000011";
                }
                if (data.hero.status == 0)
                {
                    mLblPrice1.text = "0";
                }
                else
                {
                    mLblPrice1.text = price1[1];
                }

            }
            //判断星级是否升星，如果升星显示升星花费
            if (data.hero.status == 1)
            {
                // For status 1 the first tag is overwritten by a star-up cost from starup_cost,
                // whose first two entries are star_currency_amount. The first entry is used when
                // its star equals star + 1, and the second otherwise. For example, star 4 with
                // "5_10_200|6_11_300" shows 200 on sprite "35000010".
                string[] costUp = hero.starup_cost.Split('|');
                string[] costUp1 = costUp[0].Split('_');
                string[] costUp2 = costUp[1].Split('_');
                if (data.hero.star + 1 == int.Parse(costUp1[0]))
                {
                    if (costUp1[1] == "10")
                    {
                        mSpPriceBg.spriteName = "35000010";
                    }
                    else
                    {
                        mSpPriceBg.spriteName = "35000011";
                    }
                    mLblPrice.text = costUp1[2];
                }
                else
                {
                    if (costUp2[1] == "10")
                    {
                        mSpPriceBg.spriteName = "35000010";
                    }
                    else
                    {
                        mSpPriceBg.spriteName = "35000011";
                    }
                    mLblPrice.text = costUp2[2];
                }

            }

            if (data.isSelected)
            {
                mSpSelect.gameObject.SetActive(true);
            }
            else
            {
                mSpSelect.gameObject.SetActive(false);
            }
            // The level hint shows only while the player is below summom_lv and the model's
            // isHasRecuit is false. Its colour prefix is ColorConfig.Star at index star - 3, so a
            // 3-star hero uses entry 0, and "[-]" is NGUI's end-of-colour marker.
            if (GlobalModel.GetUser().level < hero.summom_lv && !mModel.isHasRecuit)
            {
                mLblSummonLv.text = ColorConfig.Star[hero.star - 3] + XmlModel.GetLanguage("tavern_summonLv") + hero.summom_lv + "[-]";
            }
            else
            {
                mLblSummonLv.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// 点击Item
    /// </summary>
    /// <param name="go"></param>
    private void OnClickItem(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler("clickTavernSummonItem", mData);
        }
    }
    /// <summary>
    /// 星级刷新
    /// </summary>
    /// <param name="mGrid"></param>
    /// <param name="stars"></param>
    /// <param name="count"></param>
    protected void RefreshStar(UIGrid mGrid, UISprite[] stars, int count)
    {
        // Activates each star whose index is below count; for example, count 2 leaves stars 0 and
        // 1 on. The grid is then enabled and repositioned so the visible stars are laid out again.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(i < count);
        }
        mGrid.enabled = true;
        mGrid.Reposition();

    }
}
