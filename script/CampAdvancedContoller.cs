using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Camp tab "advance": the heroes (HeroItemRender rows), the medals the lord holds (2,9) and the
    /// selected hero's quality. Advancing a hero one quality costs ten medals of its tier (copper up
    /// to green, silver for blue, gold above) and is refused with the game's message when short or
    /// at the top quality; otherwise (2,5) is sent and the hero's quality goes up, and its new talents are added, on the reply.
    /// </summary>
    public class CampAdvancedContoller
    {
        private const int Cost = 10;
        private const int MaxQuality = 5;
        private global::CampAdvancedContoller mView;
        private CampModel mModel;
        private GlobalModel mGlobalModel;
        private HeroValue mSelect;
        private ListCollection mHeroes;

        public CampAdvancedContoller(global::CampAdvancedContoller view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<CampModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mModel.AddObserver("GetMedals", OnRefresh);
            mModel.AddObserver("CampUpLevel", OnAdvanced);
            Transform t = mView.transform;
            UnityHelper.GetLabel(t, "btnAdvance/Label").text = XmlModel.GetLanguage("city_jin");
            EventDelegate.Add(UnityHelper.GetButton(t, "btnAdvance").onClick, OnClickAdvance);
            UIListContent list = UnityHelper.Get<UIListContent>(t, "ScrollView/ListContent");
            list.ItemRenderer = AssetManager.LoadAtControls("HeroItemRender");
            mHeroes = new ListCollection();
            foreach (HeroValue hero in mGlobalModel.Heros)
            {
                mHeroes.Add(hero);
                if (mSelect == null) mSelect = hero;
            }
            list.DataProvider = mHeroes;
            // The hero heads don't report clicks themselves: a tap on one selects its hero.
            for (int i = 0; i < list.transform.childCount; i++)
            {
                UIEventListener.Get(list.transform.GetChild(i).gameObject).onClick = OnClickHero;
            }
            mModel.GetMedal();
        }

        private void OnClickHero(GameObject go)
        {
            mSelect = go.GetComponent<UIItemRenderer>().Data as HeroValue;
            OnRefresh(null);
        }

        /// <summary>The medals of the selected hero's tier: 0 copper, 1 silver, 2 gold.</summary>
        private int Tier
        {
            get { return mSelect.quality_id <= 2 ? 0 : (mSelect.quality_id == 3 ? 1 : 2); }
        }

        private int Medals
        {
            get
            {
                MedalValue medal = mModel.MedalData;
                if (medal == null) return 0;
                return Tier == 0 ? medal.copper_medal : (Tier == 1 ? medal.sliver_medal : medal.gold_medal);
            }
        }

        private void OnRefresh(object data)
        {
            Transform t = mView.transform;
            MedalValue medal = mModel.MedalData;
            if (medal != null)
                UnityHelper.GetLabel(t, "lbMedals").text = string.Format(XmlModel.GetLanguage("camp_medals"), medal.copper_medal, medal.sliver_medal, medal.gold_medal);
            if (mSelect == null) return;
            XmlHero xml = XmlModel.Get<XmlHero>(mSelect.hero_id);
            UnityHelper.GetLabel(t, "lbName").text = xml == null ? string.Empty : xml.name;
            UnityHelper.GetLabel(t, "lbQuality").text = string.Format(XmlModel.GetLanguage("camp_quality"), mSelect.quality_id);
            UnityHelper.GetSprite(t, "Head").spriteName = xml == null ? string.Empty : xml.head_photo_id;
            string need = XmlModel.GetLanguage("camp_medal" + Tier);
            UnityHelper.Get<CampProgressBarComponent>(t, "Progress").SetData(Mathf.Min(Medals, Cost), Cost, Mathf.Min(Medals, Cost), Cost,
                need, Medals + "/" + Cost, Medals >= Cost);
        }

        private void OnClickAdvance()
        {
            if (mSelect == null) return;
            if (mSelect.quality_id >= MaxQuality)
                LabelAlert.Show(XmlModel.GetLanguage("camp_maxquality"));
            else if (Medals < Cost)
                LabelAlert.Show(XmlModel.GetLanguage("camp_nomedal"));
            else
                mModel.requestAdvaceHero(mSelect.hero_id);
        }

        private void OnAdvanced(object data)
        {
            foreach (HeroValue hero in mGlobalModel.Heros)
            {
                if (hero.hero_id != mModel.mHeroId) continue;
                hero.quality_id++;
                List<string> talents = new List<string>(mModel.newTalent);
                if (!string.IsNullOrEmpty(hero.talent_id_arr)) talents.InsertRange(0, hero.talent_id_arr.Split('_'));
                hero.talent_id_arr = string.Join("_", talents.ToArray());
                // Nothing else tells the list (no hero push for it): its row shows the new quality.
                mHeroes.UpdateItem(hero);
            }
            mModel.MedalData = data as MedalValue;
            OnRefresh(null);
        }

        public void OnDestroy()
        {
            if (mModel != null)
            {
                mModel.RemoveObserver("GetMedals", OnRefresh);
                mModel.RemoveObserver("CampUpLevel", OnAdvanced);
            }
        }
    }
}
