// @RootType Controller

public class TavernHolyWaterController : Controller {
	/// <summary>
	/// Adds reward amounts to cached tavern crystal counts and camp medal counts. The payload can
	/// be a '|'-separated string or a CommonRewardValue array, and any other type is ignored. Each
	/// counter changes only when its model data is already loaded (mCrystalValue or MedalData is
	/// not null), so data that was never loaded stays null.
	/// </summary>
	public static void UpdataCrystalNum (object value)
	{
		if (value is string) {
			// Each '|' segment is a comma-separated triple: field 0 is the reward kind, field 1 an
			// id (used as the hero id for kind 23), field 2 the amount. For example,
			// "10,0,5|13,0,2" adds 5 to b_num and 2 to copper_medal.
			string[] sp = ((string)value).Split('|');
			
			for (int i = 0; i < sp.Length; i++) {
				string[] sp2 = sp[i].Split(',');
				
				if (sp2[0].Equals("10") && ModelManager.GetModel<TavernModel>().mCrystalValue != null) {
					ModelManager.GetModel<TavernModel>().mCrystalValue.b_num+=int.Parse(sp2[2]);
				}
				if (sp2[0].Equals("11") && ModelManager.GetModel<TavernModel>().mCrystalValue != null) {
					ModelManager.GetModel<TavernModel>().mCrystalValue.p_num+=int.Parse(sp2[2]);
				}
				
				if (sp2[0].Equals("13")&& ModelManager.GetModel<CampModel>().MedalData !=null) {
					ModelManager.GetModel<CampModel>().MedalData.copper_medal+=int.Parse(sp2[2]);
				}
				if (sp2[0].Equals("14")&& ModelManager.GetModel<CampModel>().MedalData !=null) {
					ModelManager.GetModel<CampModel>().MedalData.sliver_medal+=int.Parse(sp2[2]);
				}
				if (sp2[0].Equals("15")&& ModelManager.GetModel<CampModel>().MedalData !=null) {
					ModelManager.GetModel<CampModel>().MedalData.gold_medal+=int.Parse(sp2[2]);
				}
				
				// Kind 23 has no counter of its own. It looks up the hero by field 1 and adds the
				// crystals from that hero's config cost_crystal, which has the form "kind_amount";
				// for example, "11_30" adds 30 to p_num.
				if (sp2[0].Equals("23")) {
					HeroValue hero=ModelManager.GetModel<GlobalModel>().GetHeroByHeroid(int.Parse(sp2[1]));
					if (hero!=null) {
						XmlHero hero_config=XmlModel.Get<XmlHero>(hero.hero_id);
						if (hero_config!=null) {
							string[] cost_crystal=hero_config.cost_crystal.Split('_');
							// Only a cost_crystal kind of 10 or 11 changes anything; other
							// prefixes are parsed and dropped.
							if (ModelManager.GetModel<TavernModel>().mCrystalValue != null && int.Parse(cost_crystal[0])==10) {
								ModelManager.GetModel<TavernModel>().mCrystalValue.b_num+=int.Parse(cost_crystal[1]);
							}
							if (ModelManager.GetModel<TavernModel>().mCrystalValue != null && int.Parse(cost_crystal[0])==11) {
								ModelManager.GetModel<TavernModel>().mCrystalValue.p_num+=int.Parse(cost_crystal[1]);
							}
						}
						
					}
				}
			}
		}
		
		// Uses the same kind-to-counter mapping as the string path, but the kind comes from bid,
		// the amount from num and, for kind 23, the hero id from id.
		if (value is CommonRewardValue[]) {
			CommonRewardValue[] commonRewardValue=value as CommonRewardValue[];
			for (int i = 0; i < commonRewardValue.Length; i++) {
				switch (commonRewardValue[i].bid) {
				case 10:
					if (ModelManager.GetModel<TavernModel>().mCrystalValue != null) {
						ModelManager.GetModel<TavernModel>().mCrystalValue.b_num+=commonRewardValue[i].num;
					}
					break;
				case 11:
					if (ModelManager.GetModel<TavernModel>().mCrystalValue != null) {
						ModelManager.GetModel<TavernModel>().mCrystalValue.p_num+=commonRewardValue[i].num;
					}
					break;
				case 13:
					if (ModelManager.GetModel<CampModel>().MedalData !=null) {
						ModelManager.GetModel<CampModel>().MedalData.copper_medal+=commonRewardValue[i].num;
					}
					break;
				case 14:
					if (ModelManager.GetModel<CampModel>().MedalData !=null) {
						ModelManager.GetModel<CampModel>().MedalData.sliver_medal+=commonRewardValue[i].num;
					}
					break;
				case 15:
					if (ModelManager.GetModel<CampModel>().MedalData !=null) {
						ModelManager.GetModel<CampModel>().MedalData.gold_medal+=commonRewardValue[i].num;
					}
					break;
				case 23:
					HeroValue hero=ModelManager.GetModel<GlobalModel>().GetHeroByHeroid(commonRewardValue[i].id);
					if (hero!=null) {
						XmlHero hero_config=XmlModel.Get<XmlHero>(hero.hero_id);
						if (hero_config!=null) {
							string[] cost_crystal=hero_config.cost_crystal.Split('_');
							if (ModelManager.GetModel<TavernModel>().mCrystalValue != null && int.Parse(cost_crystal[0])==10) {
								ModelManager.GetModel<TavernModel>().mCrystalValue.b_num+=int.Parse(cost_crystal[1]);
							}
							if (ModelManager.GetModel<TavernModel>().mCrystalValue != null && int.Parse(cost_crystal[0])==11) {
								ModelManager.GetModel<TavernModel>().mCrystalValue.p_num+=int.Parse(cost_crystal[1]);
							}
						}
						
					}
					break;
					
				}
			
			}
		}
		
	}

    protected override void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
}
