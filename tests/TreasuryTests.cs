/*
 * Plays the treasure hunt, the alchemy fields with their rob fights, and the world boss from the
 * town, checking screen dumps and the request log after each scenario. Battles are entered,
 * skipped with Btn_skip and confirmed, with wait commands between steps. The alchemy scenarios
 * share the OpenAlchemy prefix, and the world boss scenario gives its run an altered 14_8.json
 * reply that carries a pushed end-of-fight message.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Treasure hunt, alchemy and world boss (J38–J41), through the player from the town: Daily → Treasury / WorldBoss,
/// the Alchemy Lab building.
/// </summary>
public class TreasuryTests
{
    /// <summary>
    /// Opens the Alchemy Lab's first menu entry; tests prepend it with Concat and ToArray, which
    /// leave this shared array unchanged.
    /// </summary>
    static readonly string[] OpenAlchemy = { "click BuildTransform/Alchemy", "click Alchemy/BuildMenuPopup(Clone)/CircleList/menu0" };

    [Fact]
    public void J38_HuntFightClaimAndPassAMap()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Map 2 is refused by lord level and map 0 is entered; a distant cell is refused, and
            // cell 2_1 starts a fight that is skipped and rewarded. After going back, the hunt is
            // continued and fast-passed.
            string screen = run.PlayAtHome("click Navigations/Daily", "click ListContent/DailyItemRender3", "click TreasuryItemRender2", "click btnEnter",
                "show UIRoot/LabelAlert(Clone)", "click TreasuryItemRender0", "click btnEnter", "wait 2", "show UIRoot/CloudAlert(Clone)", "click cell_3_1", "show UIRoot/LabelAlert(Clone)",
                "click cell_2_1", "wait 2", "click Btn_skip", "wait 3", "click btnConfirm", "wait 1", "show UIRoot/RewardPopup(Clone)", "wait 3",
                "show UIRoot/TreasuryView(Clone)", "click btnBack", "show UIRoot/City/Treasury/View/Info", "click btnEnter", "wait 2",
                "click btnFastPass", "click btnYes", "show UIRoot/RewardPopup(Clone)", "click RewardPopup(Clone)/btnConfirm", "wait 1",
                "show UIRoot/City/Treasury/View/Info");
            Assert.Contains("LabelAlert(Clone)/label label=\"Opens at lord level 30\"", screen);
            Assert.Contains("LabelAlert(Clone)/label label=\"Move to a cell next to you\"", screen);
            Assert.Contains("RewardPopup(Clone)/Grid/ItemItemRender(Clone)/lbNum label=\"300\"", screen);
            Assert.Contains("TreasuryView(Clone)/Map/Hunter/Label label=\"2_1\"", screen);
            // Dumping CloudAlert added no object lines under it, so that popup was not present.
            Assert.DoesNotContain("CloudAlert(Clone)/", screen);
            Assert.Contains("TreasuryView(Clone)/Top/lbRound label=\"Moves left: 11\"", screen);
            // The cell refused as too far, 3_1, still shows icon 2, and no move request names it.
            Assert.Contains("Map/Cells/cell_3_1/Icon sprite=2", screen);
            Assert.Contains("Info/lbFree label=\"Free hunts today: 2\"", screen);
            Assert.Contains("Info/btnEnter/Label label=\"Continue\"", screen);
            Assert.Contains("RewardPopup(Clone)/Grid/ItemItemRender(Clone)/lbNum label=\"2000\"", screen);
            // The last btnEnter label in the whole screen must read Explore after the fast pass,
            // where the earlier one read Continue. Trim drops trailing whitespace before EndsWith,
            // and Last throws if no such line exists.
            Assert.EndsWith("label=\"Explore\"", screen.Split('\n').Last(l => l.Contains("btnEnter/Label")).Trim());
            string received = run.Received;
            // One 22,2 line proves the level-locked map sent no entry request.
            Assert.Single(received.Split('\n'), l => l.StartsWith("22,2 "));
            Assert.Contains("22,2 {treasury_id: 1}", received);
            Assert.Contains("22,4 {move_id: 2_1}", received);
            Assert.DoesNotContain("move_id: 3_1", received);
            // The battle key is built from the cell: treasury-2_1.
            Assert.Contains("77,2 {battle_key: treasury-2_1}", received);
            Assert.Contains("22,6 {}", received);
            Assert.Contains("22,7 {}", received);
        }
    }

    [Fact]
    public void J39_CollectSowAddFieldAndBrew()
    {
        using (GameRun run = new GameRun { Debug = true, Account = "veteran" })
        {
            // Collects field 0, sows material row 1 on field 2, buys field 3, then brews the first
            // medicine.
            string screen = run.PlayAtHome(OpenAlchemy.Concat(new[] { "show UIRoot/City/Alchemy/TabView0", "click AlchemyItemRenderer0/Normal/Btn_get", "wait 1",
                "show UIRoot/AlchemyMaterialRewardPopup(Clone)", "click AlchemyItemRenderer2", "click AlchemyMaterialItemRenderer1", "click btnYes", "wait 1",
                "click AlchemyItemRenderer3", "click btnYes", "click TabItemRender1", "show UIRoot/City/Alchemy/TabView1",
                "click AlchemyMedicineItemRenderer0/Btn_make", "wait 1", "show UIRoot/AlchemyMaterialRewardPopup(Clone)" }).ToArray());
            Assert.Contains("AlchemyItemRenderer1/Normal/Time label=\"Ready in 00:25:00\"", screen);
            Assert.Contains("AlchemyItemRenderer3/Add/Label label=\"New field\"", screen);
            Assert.Contains("AlchemyMaterialRewardPopup(Clone)/ScrollView/ListContent/AlchemyMaterialRewardItemRenderer0/num label=\"x2-4\"", screen);
            // Medicine 0 has 4 against 2 and is brewed, while medicine 1 has 0 against 2 and
            // offers Btn_rob instead.
            Assert.Contains("AlchemyMedicineItemRenderer0/item/item1/Num label=\"[00ff00]4[-]/2\"", screen);
            Assert.Contains("AlchemyMedicineItemRenderer1/item/item2/Num label=\"[ff0000]0[-]/2\"", screen);
            Assert.Contains("AlchemyMedicineItemRenderer1/Btn_rob [button]", screen);
            // The reward icon matches the brewed medicine, 2001, sent as alchemy_synthesis_id.
            Assert.Contains("AlchemyMaterialRewardPopup(Clone)/ScrollView/ListContent/AlchemyMaterialRewardItemRenderer0/icon sprite=2001", screen);
            string received = run.Received;
            // Each step leaves its own request: collect 27,4 with material id m-1, sow 27,3 with
            // seed id 2, new field 27,2, brew 27,6.
            Assert.Contains("27,4 {material_id: m-1}", received);
            Assert.Contains("27,3 {alchemy_seed_id: 2}", received);
            Assert.Contains("27,2 {}", received);
            Assert.Contains("27,6 {alchemy_synthesis_id: 2001, type: 1}", received);
        }
    }

    [Fact]
    public void J40_RobAMaterialThenBuyAnotherRob()
    {
        using (GameRun run = new GameRun { Debug = true, Account = "veteran" })
        {
            // Rob on medicine 1 opens the rob list; the first target is fought and skipped, a
            // second rob is refused, and one more rob is bought with gems.
            string screen = run.PlayAtHome(OpenAlchemy.Concat(new[] { "click TabItemRender1", "click AlchemyMedicineItemRenderer1/Btn_rob",
                "show UIRoot/AlchemyRobPopup(Clone)", "click AlchemyRobItemRenderer0/Btn_rob", "wait 2", "click Btn_skip", "wait 3", "click btnConfirm",
                "wait 1", "show UIRoot/AlchemyMaterialRewardPopup(Clone)", "click AlchemyRobItemRenderer1/Btn_rob", "show UIRoot/LabelAlert(Clone)",
                "click Btn_buy", "show UIRoot/Alert(Clone)/text", "click btnYes", "show UIRoot/AlchemyRobPopup(Clone)" }).ToArray());
            Assert.Contains("AlchemyRobItemRenderer0/Name label=\"Ma Chao\"", screen);
            Assert.Contains("AlchemyRobItemRenderer1/Per label=\"High\"", screen);
            // The rob win shows a fixed x2 amount, where the brew reward in J39 showed a range.
            Assert.Contains("AlchemyMaterialRewardPopup(Clone)/Desc label=\"Robbed successfully!\"", screen);
            Assert.Contains("AlchemyMaterialRewardPopup(Clone)/ScrollView/ListContent/AlchemyMaterialRewardItemRenderer0/num label=\"x2\"", screen);
            Assert.Contains("LabelAlert(Clone)/label label=\"No robs left today\"", screen);
            Assert.Contains("Alert(Clone)/text label=\"Buy one rob for 50 gems?\"", screen);
            Assert.Contains("AlchemyRobPopup(Clone)/lbTimes label=\"Robs left today: 1\"", screen);
            string received = run.Received;
            Assert.Contains("27,7 {alchemy_synthesis_id: 2002}", received);
            // A single 27,9 line proves the refused second rob started no fight.
            Assert.Single(received.Split('\n'), l => l.StartsWith("27,9 "));
            Assert.Contains("27,9 {alchemy_synthesis_id: 2002, fight_userid: 20031}", received);
            Assert.Contains("77,2 {battle_key: alchemy-rob-1}", received);
            // The bought rob sends 27,8 {} and leaves 1 rob for today.
            Assert.Contains("27,8 {}", received);
        }
    }

    [Fact]
    public void J41_InspireAttackCooldownRankingAndEnd()
    {
        // The boss falls while the ranking is open: the server pushes the end after the ranking.
        string rank = GameRun.Reply("14_8.json").TrimEnd().TrimEnd('}')
            + ", \"pushes\": [{\"module\":100,\"action\":110,\"type\":\"BossEndRewardValue\",\"data\":{\"Kill_name\":\"Ma Chao\",\"Order_num\":2,"
            + "\"Hurt_hp\":33000,\"Reward\":[{\"bid\":7,\"id\":12000002,\"num\":1}]}}] }";
        // The altered reply is the recorded 14_8.json with its trailing brace dropped, a pushes
        // array appended, and the object closed again; the tuple hands it to this run under the
        // same name. The push fills the end popup: Kill_name, Order_num 2 with Hurt_hp 33000, and
        // reward id 12000002 as sprite equip_12000002.
        using (GameRun run = new GameRun(("14_8.json", rank)) { Debug = true, Account = "veteran" })
        {
            // Inspires, tries revive while troops are ready, attacks once through a skipped
            // battle, attacks again during the cooldown, then opens the ranking, the end popup and
            // the rules.
            string screen = run.PlayAtHome("click Navigations/Daily", "click ListContent/DailyItemRender2", "show UIRoot/City/WorldBoss", "click btnInspire",
                "show UIRoot/City/WorldBoss/lbInspire", "click btnRevive", "show UIRoot/LabelAlert(Clone)", "click btnAttack", "wait 2", "click Btn_skip",
                "wait 3", "click Buttons/btnConfirm", "wait 1", "show UIRoot/City/WorldBoss", "click btnAttack", "show UIRoot/LabelAlert(Clone)",
                "click btnRank", "show UIRoot/WorldBossRankPopup(Clone)", "show UIRoot/WorldBossEndPopup(Clone)", "click WorldBossEndPopup(Clone)/btnConfirm",
                "click WorldBossRankPopup(Clone)/btnClose", "click btnRule", "show UIRoot/WorldBossRulePopup(Clone)");
            Assert.Contains("WorldBoss/lbHp label=\"800000/1000000\"", screen);
            Assert.Contains("WorldBoss/lbInspire label=\"Damage bonus: +30% (3 inspires left)\"", screen);
            Assert.Contains("LabelAlert(Clone)/label label=\"Your troops are ready\"", screen);
            // HP goes from 800000 to 788000, the 12000 hit shown in lbHurt.
            Assert.Contains("WorldBoss/lbHp label=\"788000/1000000\"", screen);
            Assert.Contains("WorldBoss/lbHurt label=\"Ma Chao hit for 12000\"", screen);
            // Only the first seconds digit is matched, since the cooldown keeps counting between
            // the attack and the dump.
            Assert.Contains("WorldBoss/lbCold label=\"Regrouping: 00:00:5", screen);
            Assert.Contains("LabelAlert(Clone)/label label=\"Regrouping: 00:00:", screen);
            Assert.Contains("WorldBossRankPopup(Clone)/lbMine label=\"Your place: 2, damage 21000\"", screen);
            Assert.Contains("WorldBossRankItemRenderer0/Name label=\"Ma Chao\"", screen);
            Assert.Contains("WorldBossEndPopup(Clone)/lbKill label=\"Ma Chao dealt the final blow\"", screen);
            Assert.Contains("WorldBossEndPopup(Clone)/lbRank label=\"Your place: 2, damage 33000\"", screen);
            Assert.Contains("WorldBossEndItemRenderer0/Icon sprite=equip_12000002", screen);
            Assert.Contains("WorldBossAwardItemRenderer0/Lbl_rank label=\"Rank 1\"", screen);
            string received = run.Received;
            Assert.Contains("14,2 {type: 1}", received);
            // btnRevive with troops ready gives the alert and no 14,5.
            Assert.DoesNotContain("14,5 ", received);
            // One 77,1 line proves the attack during the cooldown started no battle.
            Assert.Single(received.Split('\n'), l => l.StartsWith("77,1 "));
            Assert.Contains("77,1 {battle_type: worldboss}", received);
            Assert.Contains("14,8 {}", received);
            // The end refetches the boss.
            Assert.Equal(2, received.Split('\n').Count(l => l.StartsWith("14,1 ")));
        }
    }
}
