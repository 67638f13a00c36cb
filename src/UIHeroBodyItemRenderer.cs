/*
 * Fills a hero card (body texture, arms sprite, name, stars, level and background) from an
 * XmlHero, a hero id, a HeroValue or a GeneralsItemValue. Every branch resolves an XmlHero for the
 * shared display code at the end. Only the HeroValue and GeneralsItemValue branches set the level
 * and background, so for the other two those keep their earlier values.
 */
using UnityEngine;

public class UIHeroBodyItemRenderer : UIItemRenderer
{
    protected UITexture mBody;
    protected UILabel mLbName;
    protected UISprite mSpSub;
    protected UILabel mLbLevel;
    protected UIGrid mGrid;
    protected UISprite mSpBg;

    /// <summary>
    /// Assigned in the inspector; RefreshStar shows the first count of them.
    /// </summary>
    public UISprite[] stars;

    protected override void Start()
    {
        this.mBody = UnityHelper.Get<UITexture>(this.transform, "Body");
        this.mSpBg = UnityHelper.GetSprite(this.transform, "background");
        this.mSpSub = UnityHelper.GetSprite(this.transform, "Sub");
        this.mLbName = UnityHelper.GetLabel(this.transform, "lbName");
        this.mLbLevel = UnityHelper.GetLabel(this.transform, "lbLevel");
        this.mGrid = UnityHelper.Get<UIGrid>(this.transform, "Star");

        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            XmlHero xmlHero = null;
            if (mData is XmlHero)
            {
                xmlHero = mData as XmlHero;
                RefreshStar(xmlHero.star);
            }
            else if (mData is int)
            {
                xmlHero = XmlModel.Get<XmlHero>((int)mData);
                // An id with no entry shows no stars and falls through to the default hero below.
                RefreshStar(xmlHero != null ? xmlHero.star : 0);
            }
            else if (mData is HeroValue)
            {
                HeroValue heroValue = mData as HeroValue;
                xmlHero = XmlModel.Get<XmlHero>(heroValue.hero_id);

                this.mLbLevel.text = "Lv." + heroValue.level;

                RefreshStar(heroValue.star);

                // Stars 3 or fewer use cardBg3, 7 uses cardBg6, and others use their own number,
                // so 5 gives cardBg5.
                if (heroValue.star <= 3)
                    mSpBg.spriteName = "cardBg3";
                else if (heroValue.star == 7)
                    mSpBg.spriteName = "cardBg6";
                else
                    mSpBg.spriteName = "cardBg" + heroValue.star;
            }
            else if (mData is GeneralsItemValue)
            {
                GeneralsItemValue generalsvalue = mData as GeneralsItemValue;
                xmlHero = XmlModel.Get<XmlHero>(generalsvalue.hero.hero_id);

                this.mLbLevel.text = "Lv." + generalsvalue.hero.level;

                RefreshStar(generalsvalue.hero.star);

                if (generalsvalue.hero.star <= 3)
                    mSpBg.spriteName = "cardBg3";
                else if (generalsvalue.hero.star == 7)
                    mSpBg.spriteName = "cardBg6";
                else
                    mSpBg.spriteName = "cardBg" + generalsvalue.hero.star;
            }
            // Unknown ids and unhandled data types land here and take the fixed default hero
            // 11000001, so the lines below have a hero to read.
            if (xmlHero == null)
            {
                xmlHero = XmlModel.Get<XmlHero>(11000001);
            }
            this.mBody.mainTexture = AssetManager.Load<Texture>(AssetURI.GetHeroBodyPath(xmlHero.body_photo_id));
            // Forces the texture widget to 340 by 340 regardless of the loaded texture's size.
            this.mBody.width = this.mBody.height = 340;
            this.mSpSub.spriteName = xmlHero.arms_id.ToString();
            this.mLbName.text = xmlHero.name;
        }
    }

    protected void RefreshStar(int count)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // count 3 with five stars shows the first three and hides the last two; count 0 hides
            // all of them.
            stars[i].gameObject.SetActive(i < count);
        }
        mGrid.enabled = true;
        // The grid is enabled and repositioned after toggling so it lays out the new set of stars.
        mGrid.Reposition();
    }
}
