/*
 * Animates a hero's experience bar after a battle, from the pre-battle HeroValue held by
 * BattleModel to the new MapHeroValue passed as data. CommitData turns both exp values into
 * fractions of a level's requirement and registers OnUpdate. OnUpdate advances only while
 * BattleWinPopup.isPlay is true, wraps the bar once per gained level and stops at the final
 * fraction. OnDestroy removes the handler.
 */
using UnityEngine;

public class UIHeroExpItemRenderer : UIItemRenderer
{
    private Transform mHero;
    private UISprite mHead;
    private UILabel mLblName;
    private UILabel mQuality;
    private UISlider mExp;

    private bool mIsUpGrade;
    //当前经验值
    private float mCurValue;
    //需要经验值
    private float mMaxValue;
    private MapHeroValue mMapHero;
    private HeroValue mHeroValue;
    private XmlHero mXml;
    private BattleModel mBattleModel;

    protected override void Start()
    {
        this.mHero = UnityHelper.GetObject(this.transform, "HeroItemRender").transform;
        this.mHead = UnityHelper.GetSprite(this.mHero, "Head/Sprite");
        this.mQuality = UnityHelper.GetLabel(this.mHero, "Quality");
        this.mLblName = UnityHelper.GetLabel(this.mHero, "Name");

        this.mExp = UnityHelper.Get<UISlider>(this.transform, "ExpBar");
        this.mBattleModel = ModelManager.GetModel<BattleModel>();

        base.Start();
    }

    protected void OnDestroy()
    {
        UpdateManager.GetInstance().RemoveUpdateHandler(OnUpdate);
    }

    protected override void CommitData()
    {
        if (mData == null) return;
        mMapHero = mData as MapHeroValue;
        mHeroValue = mBattleModel.GetOldHeroData(mMapHero.hero_id);
        // Levels gained decide the mode; old level 3 and new level 5 mean two wraps of the bar.
        mIsUpGrade = mMapHero.cur_level > mHeroValue.level;
        if (mIsUpGrade)
        {
            // Start is the old exp over the old level's requirement and end is the new exp over
            // the new level's, both at the old star count; 50 of 100 and 30 of 200 give 0.5 and
            // 0.15.
            mCurValue = (float)mHeroValue.exp / (float)XmlModel.Get<XmlHeroExp>(mHeroValue.level).GetExp(mHeroValue.star);
            mMaxValue = (float)mMapHero.cur_exp / (float)XmlModel.Get<XmlHeroExp>(mMapHero.cur_level).GetExp(mHeroValue.star);
        }
        else
        {
            // Without a level change, both values use the current level's requirement.
            float temp = XmlModel.Get<XmlHeroExp>(mMapHero.cur_level).GetExp(mHeroValue.star);
            mCurValue = mHeroValue.exp / temp;
            mMaxValue = mMapHero.cur_exp / temp;

        }
        mExp.value = mCurValue;
        mXml = XmlModel.Get<XmlHero>(mHeroValue.hero_id);
        mHead.spriteName = mXml.head_photo_id;
        mQuality.text = ColorConfig.QulityStr[mHeroValue.quality_id] + XmlHero.QUALITY[mHeroValue.quality_id] + "[-]";
        this.mLblName.text = "Lv." + mHeroValue.level + mXml.name;
        UpdateManager.GetInstance().AddUpdateHandler(OnUpdate);
    }

    void OnUpdate(float deltaTime)
    {
        if (BattleWinPopup.isPlay)
        {
            if (mIsUpGrade)
            {
                // Speed scales with the levels still to gain: two levels left fill 2 per second,
                // so from 0.5 the first wrap comes after 0.25 seconds.
                mCurValue += deltaTime * (mMapHero.cur_level - mHeroValue.level);
                if (mCurValue >= 1)
                {
                    mCurValue -= 1;
                    // Raises the level on the object from GetOldHeroData; once it reaches
                    // cur_level, later frames take the else branch and fill to mMaxValue.
                    mHeroValue.level++;
                    mIsUpGrade = mMapHero.cur_level > mHeroValue.level;
                    this.mLblName.text = "Lv." + mHeroValue.level + mXml.name;
                }
            }
            else
            {
                mCurValue += deltaTime;
                if (mCurValue >= mMaxValue)
                {
                    // Snaps to the exact end value and stops updating.
                    mExp.value = mMaxValue;
                    UpdateManager.GetInstance().RemoveUpdateHandler(OnUpdate);
                    return;
                }
            }
            mExp.value = mCurValue;
        }
    }
}
