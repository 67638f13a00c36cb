/*
 * Drives the hero runes screen: a scrollable hero head list, ten attribute rows, six rune slots
 * and three set sprites. Start caches these widgets, registers model observers and then calls
 * UpdateData; the redraws themselves go through CallMethod by name ("UpdateData",
 * "UpdataHeroInfo"), so this class mainly wires events to those calls. Selecting a head updates
 * GeneralsModel's selection and refreshes the hero info, and the hero popup reports back through
 * FireHeroBack. The static HeroRunesAttributeAdd sums a hero's main, secondary and set bonuses
 * into a ten-slot array.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsRunesController : Controller
{
    public GeneralsModel mModel;
    public GlobalModel mGlobalModel;

    public UIListContent mHeadListContent;

    public UILabel[] mLblHeroInfo;
    public UILabel[] mLblHeroInfoAdd;
    public UILabel[] mLblHeroInfoNum;
    public UILabel mLblFightingForce;
    public UILabel mLblHeroInfoTitle;

    public int[] mHeroAttribute;
    public int[] mHeroAddAttribute;

    public UILabel mLblRunesInfoTitle;
    public GameObject[] mRunes;
    public GameObject[] mSprRunesIcon;
    public UISprite[] mRunesIcon;

    public GameObject mRunesBg;
    public StoneFuInfoVOListValue[] mRunesSpr;

    public UILabel mLblTitle;

    public UISprite[] mSprRunesSuit;

    public float hero_panel_crit_coefficient = 200f;

    /// <summary>
    /// Ten language keys, matching the ten attribute rows that Start builds.
    /// </summary>
    public static string[] HeroAttribute =
        {
		"generalsHeroPopu_physicalAttack1",
		"generalsHeroPopu_physicalDefense1",
		"generalsHeroPopu_spellAttack1",
		"generalsHeroPopu_spellDefense1",
		"generalsHeroPopu_soldiersMax1",
        "generalsHeroPopu_hit1",//命中
        "generalsHeroPopu_dodge1",//闪避
        "generalsHeroPopu_crit1",//暴击
        "generalsHeroPopu_counterAttack1",//反击
        "generalsHeroPopu_hero_attribute_crit_coefficient1",//暴击系数
        };


    /// <summary>
    /// Returns ten sums indexed by yhnum - 1 of XmlRunesAttribute, taken from runes whose heroid
    /// matches; a yhnum of 0 adds to no slot.
    /// </summary>
    public static float[] HeroRunesAttributeAdd(int heroId)
    {
        float[] runesAttributeAdd = new float[10];
        List<StoneFuInfoVOListValue> fuWens = ModelManager.GetModel<GlobalModel>().FuWens;
        List<StoneFuInfoVOListValue> runesAttribute = new List<StoneFuInfoVOListValue>();
        for (int i = 0; i < fuWens.Count; i++)
        {
            if (fuWens[i].heroid == heroId)
            {
                //标选属性和附加属性
                int index = ((XmlRunesAttribute)XmlModel.Get("XmlRunesAttribute", fuWens[i].att.main.attribute_type)).yhnum;
                if (index != 0)
                {
                    runesAttributeAdd[index - 1] += fuWens[i].att.main.attribute_val;
                }

                // Secondary attributes are optional; a null array adds nothing.
                if (fuWens[i].att.two != null)
                {
                    for (int j = 0; j < fuWens[i].att.two.Length; j++)
                    {
                        index = ((XmlRunesAttribute)XmlModel.Get("XmlRunesAttribute", fuWens[i].att.two[j].attribute_type)).yhnum;
                        if (index != 0)
                        {
                            runesAttributeAdd[index - 1] += fuWens[i].att.two[j].attribute_val;
                        }
                    }
                }

                runesAttribute.Add(fuWens[i]);
            }
        }
        // Counts this hero's runes per belong_suit: the first rune starts the list, and each later
        // rune raises the count of its suit's entry or adds a new entry. E.g. suits A, B, A give
        // A=2, B=1.
        List<GeneralsRunesEquipSuit> runesEquipSuit = new List<GeneralsRunesEquipSuit>();
        GeneralsRunesEquipSuit tmpRunesEquipSuit = new GeneralsRunesEquipSuit();
        for (int i = 0; i < runesAttribute.Count; i++)
        {
            if (i == 0)
            {
                tmpRunesEquipSuit.runesNum = 1;
                tmpRunesEquipSuit.runesSuitId = ((XmlRunesEquip)XmlModel.Get("XmlRunesEquip", runesAttribute[i].itemid)).belong_suit;
                runesEquipSuit.Add(tmpRunesEquipSuit);
            }
            else
            {
                GeneralsRunesEquipSuit lastRunesEquipSuit = null;
                int suitId = ((XmlRunesEquip)XmlModel.Get("XmlRunesEquip", runesAttribute[i].itemid)).belong_suit;
                for (int j = 0; j < runesEquipSuit.Count; j++)
                {
                    if (runesEquipSuit[j].runesSuitId == suitId)
                    {
                        lastRunesEquipSuit = runesEquipSuit[j];
                    }
                }
                if (lastRunesEquipSuit != null)
                {
                    lastRunesEquipSuit.runesNum++;
                }
                else
                {
                    tmpRunesEquipSuit = new GeneralsRunesEquipSuit();
                    tmpRunesEquipSuit.runesNum = 1;
                    tmpRunesEquipSuit.runesSuitId = ((XmlRunesEquip)XmlModel.Get("XmlRunesEquip", runesAttribute[i].itemid)).belong_suit;
                    runesEquipSuit.Add(tmpRunesEquipSuit);
                }
            }

        }

        for (int i = 0; i < runesEquipSuit.Count; i++)         //runesEquipSuit 套装
        {
            XmlRunesSuit xmlRunesSuit = (XmlRunesSuit)XmlModel.Get("XmlRunesSuit", runesEquipSuit[i].runesSuitId);
            // A set bonus is added once when its count reaches XmlRunesSuit.combination; extra
            // runes of the same set don't add it again.
            if (runesEquipSuit[i].runesNum >= xmlRunesSuit.combination)//套装附加属性
            {
                // As in the rune loops, a set attribute with yhnum 0 adds to no slot.
                int index = ((XmlRunesAttribute)XmlModel.Get("XmlRunesAttribute", xmlRunesSuit.attribute_type)).yhnum;
                if (index != 0)
                {
                    runesAttributeAdd[index - 1] += xmlRunesSuit.value;//相加
                }
            }
        }

        // Slots 0 to 8 are divided by 1000, e.g. a sum of 150 becomes 0.15; slot 9 is returned
        // unscaled.
        for (int i = 0; i < 10; i++)
        {
            if (i == 9)
            {
                continue;
            }
            runesAttributeAdd[i] /= 1000f;
        }
        return runesAttributeAdd;
    }

    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mModel.AddObserver("OpenHeroDetail", OpenHeroDetail);
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        // Hero list data is set before the head list is bound to mHeroCollection.
        mGlobalModel.setHeroListData(mGlobalModel.Heros);
        mGlobalModel.AddObserver("Get_runes_list", this.UpdateData);
        mModel.AddObserver("Update_hero_runes_info", UpdataHeroInfo);
        // Head
        mHeadListContent = UnityHelper.GetObject(base.transform, "HeadScrollView/ListContent").GetComponent<UIListContent>();
        mHeadListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralHeadItemRenderer", "Generals");
        mHeadListContent.eventHandler = OnClickHead;
        // Drag and training flags are cleared on every item before the list is bound.
        for(int i = 0; i < mGlobalModel.mHeroCollection.Count; i ++)
        {
            (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
            (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isTraning = false;
        }
        mHeadListContent.DataProvider = mGlobalModel.mHeroCollection;
        mHeadListContent.InvalidAnimateNow(1);
        // HeroInfo
        mLblHeroInfo = new UILabel[10];
        mLblHeroInfoAdd = new UILabel[10];
        mLblHeroInfoNum = new UILabel[10];
        // Rows use 1-based names: index 0 finds Lbl1, LblAdd1 and Lbl1Num.
        for (int i = 0; i < 10; i++)
        {
            mLblHeroInfo[i] = UnityHelper.GetLabel(base.transform, "HeroInfo/Lbl" + (i + 1));
            mLblHeroInfoAdd[i] = UnityHelper.GetLabel(base.transform, "HeroInfo/LblAdd" + (i + 1));
            mLblHeroInfoNum[i] = UnityHelper.GetLabel(base.transform, "HeroInfo/Lbl" + (i + 1) + "Num");
        }
        mLblFightingForce = UnityHelper.GetLabel(base.transform, "HeroInfo/LblFightingForce");
        mLblHeroInfoTitle = UnityHelper.GetLabel(base.transform, "HeroInfo/LblTitle");
        mLblHeroInfoTitle.text = XmlModel.GetLanguage("generalsHeroPopu_runes_hero_info_title");

        mHeroAttribute = new int[10];
        mHeroAddAttribute = new int[10];
        // RunesInfo
        mLblRunesInfoTitle = UnityHelper.GetLabel(base.transform, "RunesInfo/LblTitle");
        mLblRunesInfoTitle.text = XmlModel.GetLanguage("generalsHeroPopu_runes_runes_info_title");
        mRunes = new GameObject[6];
        mSprRunesIcon = new GameObject[6];
        mRunesIcon = new UISprite[6];
        // Rune slots use 0-based names Runes0 to Runes5; each icon starts hidden and each slot
        // opens the popup through OnShowRunesPopup.
        for (int i = 0; i < 6; i++)
        {
            mRunes[i] = UnityHelper.GetObject(base.transform, "RunesInfo/Runes" + i);
            UIEventListener.Get(mRunes[i]).onClick = this.OnShowRunesPopup;
            mSprRunesIcon[i] = UnityHelper.GetObject(mRunes[i], "SprRunesIcon");
            mSprRunesIcon[i].SetActive(false);
            mRunesIcon[i] = UnityHelper.GetSprite(mSprRunesIcon[i], "Icon");
        }

        mRunesBg = UnityHelper.GetObject(base.transform, "RunesInfo/bg");
        // The background opens the popup at slot 0.
        UIEventListener.Get(mRunesBg).onClick = this.OnShowRunesPopup0;

        // Same path as mLblRunesInfoTitle, set to the same text.
        mLblTitle = UnityHelper.GetLabel(base.transform, "RunesInfo/LblTitle");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_runes_runes_info_title");
        mSprRunesSuit = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            mSprRunesSuit[i] = UnityHelper.GetSprite(base.transform, "RunesInfo/SprRunes" + i);
        }


        // The first draw happens only after all widgets are cached.
        UpdateData();

        base.Start();
    }

    /// <summary>
    /// The null checks cover a destroy before Start assigned the models.
    /// </summary>
    protected override void OnDestroy()
    {
        if (mModel != null)
        {
            mModel.RemoveObserver("Update_hero_runes_info", UpdataHeroInfo);
            mModel.RemoveObserver("OpenHeroDetail", OpenHeroDetail);
        }

        if (mGlobalModel != null)
        {
            mGlobalModel.RemoveObserver("Get_runes_list", UpdateData);
        }
        base.OnDestroy();
    }
    private void OpenHeroDetail(object data)
    {
        GeneralsHeroPopup.Show(mModel.mCurHeroItem, mGlobalModel.selectHero, null, true, FireHeroBack);
    }

    /// <summary>
    /// Serves both as the "Get_runes_list" observer and as the first draw; the payload is ignored.
    /// </summary>
    private void UpdateData(object data = null)
    {
        CallMethod("UpdateData");
    }

    #region Event
    /// <summary>
    /// Only "clickHead" is handled: the model's selection is updated first, then the hero info is
    /// redrawn from mGlobalModel.selectHero.
    /// </summary>
    private void OnClickHead(string type, object data)
    {
        if (type == "clickHead")
        {
            GeneralsItemValue headItemData = (GeneralsItemValue)data;
            mModel.UpdateSelected(headItemData);
            UpdataHeroInfo(mGlobalModel.selectHero.hero);
        }
    }
    #endregion

    /// <summary>
    /// Observer form for "Update_hero_runes_info"; the payload is ignored and the current selection
    /// is redrawn.
    /// </summary>
    private void UpdataHeroInfo(object data = null)
    {
        UpdataHeroInfo(mGlobalModel.selectHero.hero);
    }

    private void UpdataHeroInfo(HeroValue hero)
    {
        this.CallMethod("UpdataHeroInfo", hero);

    }

    /// <summary>
    /// Popup callback that does nothing without a selected hero; otherwise it clears the flags
    /// again, rebinds the head list, calls SetAllHeroList and redraws the selection.
    /// </summary>
    public void FireHeroBack(object data)
    {
        if (mGlobalModel.selectHero != null)
        {
            for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
            {
                (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
                (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isTraning = false;
            }
            mHeadListContent.DataProvider = mGlobalModel.mHeroCollection;
            mGlobalModel.SetAllHeroList();
            UpdataHeroInfo(mGlobalModel.selectHero.hero);
        }
    }

    /// <summary>
    /// Maps the clicked slot's name back to its index, Runes3 to 3; a name outside Runes0 to Runes5
    /// opens nothing.
    /// </summary>
    public void OnShowRunesPopup(GameObject data)
    {
        for (int i = 0; i < 6; i++)
        {
            if (data.name.Equals("Runes" + i))
            {
                GeneralsRunesPopup.Show(i);
                break;
            }
        }
    }

    public void OnShowRunesPopup0(GameObject data)
    {
        GeneralsRunesPopup.Show(0);
    }
}
