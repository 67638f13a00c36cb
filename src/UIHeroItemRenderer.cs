/*
 * Fills a hero head cell from a HeroValue, MapHeroValue, XmlHero, hero id or GeneralsItemValue.
 * Each branch sets only the widgets it has data for, so on a reused cell the others keep values
 * from the previous data. Hero ids with no XmlHero entry fall back to the fixed default hero
 * 11000001.
 */
using UnityEngine;

public class UIHeroItemRenderer : UIItemRenderer
{
    private UISprite mHeadBg;
    private UISprite mIcon;
    private UILabel mLbLevel;
    private UILabel mQuality;
    private UILabel mLblName;
    private UISprite mLblIsOn;
    private UISprite mLblIsJun;
    private UISprite mSub;
    protected override void Start()
    {
        this.mHeadBg = UnityHelper.GetSprite(this.transform, "Head");
        // The icon is looked up under the head background, not directly under this cell.
        mIcon = UnityHelper.GetSprite(mHeadBg, "Icon");
        this.mLbLevel = UnityHelper.GetLabel(this.transform, "Level");
        this.mQuality = UnityHelper.GetLabel(this.transform, "Quality");
        this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
        this.mLblIsOn = UnityHelper.GetSprite(this.transform, "IsOn");
        this.mLblIsJun = UnityHelper.GetSprite(this.transform, "IsJun");
        this.mSub = UnityHelper.GetSprite(this.transform, "Sub");
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            if (mData is HeroValue)
            {
                HeroValue hero = mData as HeroValue;
                // A hero_id of 0 or less skips the icon, name and arms sprite, but the level,
                // quality and markers are still set.
                if (hero.hero_id > 0)
                {
                    XmlHero xml = XmlModel.Get<XmlHero>(hero.hero_id);
                    if (xml == null)
                    {
                        xml = XmlModel.Get<XmlHero>(11000001);
                    }
                    mIcon.spriteName = xml.head_photo_id;
                    mLblName.text = xml.name;
                    // The arms sprite is named by the numeric arms_id.
                    mSub.spriteName = xml.arms_id.ToString();
                }
                this.mLbLevel.text = "Lv." + hero.level.ToString();
                // Plain quality name here, with no color prefix.
                this.mQuality.text = XmlHero.QUALITY[hero.quality_id];
                // This data type always hides the on marker.
                this.mLblIsOn.gameObject.SetActive(false);
                // The counsellor marker shows when is_counsellor is above zero.
                this.mLblIsJun.gameObject.SetActive(hero.is_counsellor > 0 ? true : false);
            }
            else if (mData is MapHeroValue)
            {
                MapHeroValue hero = mData as MapHeroValue;
                XmlHero xml = XmlModel.Get<XmlHero>(hero.hero_id);
                if (xml == null)
                {
                    xml = XmlModel.Get<XmlHero>(11000001);
                }
                mIcon.spriteName = xml.head_photo_id;
                mLblName.text = xml.name;
                // Level comes from cur_level; quality and markers are left untouched.
                this.mLbLevel.text = "Lv." + hero.cur_level.ToString();
                mSub.spriteName = xml.arms_id.ToString();
            }
            else if (mData is XmlHero)
            {
                XmlHero xml = mData as XmlHero;
                mIcon.spriteName = xml.head_photo_id;
                mLblName.text = xml.name;
                mSub.spriteName = xml.arms_id.ToString();
            }
            else if (mData is int)
            {
                // Turned on first so a cell reused after a non-positive id shows the icon again
                // for a positive one.
                mIcon.gameObject.SetActive(true);
                if ((int)mData > 0)
                {
                    XmlHero xml = XmlModel.Get<XmlHero>((int)mData);
                    if (xml == null)
                    {
                        xml = XmlModel.Get<XmlHero>(11000001);
                    }
                    mIcon.spriteName = xml.head_photo_id;
                    mLblName.text = xml.name;
                    mSub.spriteName = xml.arms_id.ToString();
                }
                else
                {
                    // Zero or a negative id hides only the icon; name and arms sprite keep their
                    // earlier values.
                    mIcon.gameObject.SetActive(false);
                }
            }
            else if (mData is GeneralsItemValue)
            {
                GeneralsItemValue generalsvalue = mData as GeneralsItemValue;

                // Same rule as the HeroValue branch: ids of 0 or less keep the earlier icon, name
                // and arms sprite.
                if (generalsvalue.hero.hero_id > 0)
                {
                    XmlHero xml = XmlModel.Get<XmlHero>(generalsvalue.hero.hero_id);
                    if (xml == null)
                    {
                        xml = XmlModel.Get<XmlHero>(11000001);
                    }
                    mIcon.spriteName = xml.head_photo_id;
                    mLblName.text = xml.name;
                    mSub.spriteName = xml.arms_id.ToString();
                }
                this.mLbLevel.text = "Lv." + generalsvalue.hero.level.ToString();
                this.mQuality.text = XmlHero.QUALITY[generalsvalue.hero.quality_id];
                // The on marker needs isOn and no counsellor role, so it and the counsellor marker
                // are never shown together.
                this.mLblIsOn.gameObject.SetActive(generalsvalue.isOn && generalsvalue.hero.is_counsellor <= 0);
                this.mLblIsJun.gameObject.SetActive(generalsvalue.hero.is_counsellor > 0 ? true : false);
                // isChangeHead forces headIcon3; otherwise stars 3 or fewer give headIcon3, 7
                // gives headIcon6 and others their own number, so 4 gives headIcon4.
                if (generalsvalue.isChangeHead)
                {
                    mHeadBg.spriteName = "headIcon3";
                }
                else
                {
                    if (generalsvalue.hero.star <= 3)
                        mHeadBg.spriteName = "headIcon3";
                    else if (generalsvalue.hero.star == 7)
                        mHeadBg.spriteName = "headIcon6";
                    else
                        mHeadBg.spriteName = "headIcon" + generalsvalue.hero.star;
                }
            }
        }
    }
}
