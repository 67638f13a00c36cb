/*
 * Tests the heroes window end to end: each test builds a GameRun, in debug mode and sometimes with
 * its own reply files, plays one script and then checks two things. Most scripts go through
 * OpenGenerals, which signs in, enters the town and opens the window. The printed screen is
 * checked piece by piece through Shown, and the server's request log through run.Received.
 * Shown(screen, n) splits the output on "> show", skips the text before the first show plus n more
 * pieces, and cuts at the next echoed "\n> " command, so each assertion sees only what that one
 * show printed.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The heroes window (nav "Generals", J13–J19): gear, formation, training, skills, talents, medicaments, runes.
/// Each test signs in, opens the window from the town's navigation and does the job's steps in one run.
/// </summary>
public class HeroTests
{
    /// <summary>Sign in (debug account window), enter, open the heroes window from the town.</summary>
    static string[] OpenGenerals(params string[] commands) =>
        GameRun.Then(new[] { "click EnterButton", "wait 2", "click Navigations/Generals" }.Concat(commands).ToArray());

    /// <summary>What the show at index n (0-based) printed.</summary>
    static string Shown(string screen, int n) =>
        screen.Split("> show").Skip(n + 1).First().Split("\n> ").First();

    /// <summary>
    /// The actionResult block spliced into J15's hand-written training-list reply: status 1, result
    /// 1 and an empty msg.
    /// </summary>
    const string Ok = "\"actionResult\": { \"status\": 1, \"result\": 1, \"msg\": \"\" }";

    /// <summary>
    /// The prefix of the equipment group in the first tab; J13 shows it twice, as shows 1 and 3,
    /// once after each round of gear changes.
    /// </summary>
    const string Gear = "UIRoot/City/Generals/TabView0/Middle/Equipment/EquipGroup";

    /// <summary>
    /// Zhang Fei (hero 11000001) puts on armour, takes off his worn sword, is refused a
    /// too-high-level weapon and equips all. Then a lineup hero's dismissal is refused and Xu Shu
    /// (11000003) is dismissed.
    /// </summary>
    [Fact]
    public void J13_PutGearOnAndOffEquipAllAndDismiss()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Show indices for Shown: 0 HeroInfo, 1 the gear group, 2 the level refusal, 3 the
            // gear after equip all, 4 the dismissal refusal, 5 the tab after dismissing.
            string screen = run.Play(OpenGenerals(
                "show UIRoot/City/Generals/TabView0/HeroInfo",
                "click EquipArmorItem", "click ItemItemRender0", "click Grid/right/BtnEquipment", "click GeneralsItemPopup(Clone)/close",
                "show " + Gear,
                "click EquipWeaponItem",                                 // worn: take it off
                "click EquipWeaponItem", "click ItemItemRender1", "click Grid/right/BtnEquipment",
                "show UIRoot/LabelAlert", "click Grid/right/close", "click GeneralsItemPopup(Clone)/close", // Dragon Blade needs level 20
                "click Btn_anto", "show " + Gear,
                "click GeneralHeadItemRenderer0",                        // the selected head again: details
                "click BtnFire", "show UIRoot/LabelAlert",               // in the lineup: refused
                "click GeneralsHeroView(Clone)/btnClose", "click GeneralHeadItemRenderer2", "click GeneralHeadItemRenderer2",
                "click BtnFire", "click btnYes", "show UIRoot/City/Generals/TabView0"));

            Assert.Contains("HeroInfo/LblName label=\"Zhang Fei\"", Shown(screen, 0));
            Assert.Contains("HeroInfo/LblEquip label=\"Iron Sword\"", Shown(screen, 0));
            Assert.Contains("EquipWeaponItem/Label label=\"Iron Sword\"", Shown(screen, 1));
            Assert.Contains("EquipArmorItem/Label label=\"Leather Armor\"", Shown(screen, 1));
            Assert.Contains("label=\"The hero's level is too low for this gear.\"", Shown(screen, 2));
            Assert.Contains("EquipHelmetItem/Label label=\"Bronze Helmet\"", Shown(screen, 3));
            Assert.Contains("EquipWeaponItem/Label label=\"(empty)\"", Shown(screen, 3));
            Assert.Contains("label=\"A hero in the lineup or a counsellor cannot be dismissed.\"", Shown(screen, 4));
            // Head 2 is Xu Shu, so after the confirmed dismissal his name must be gone from the
            // whole tab.
            Assert.DoesNotContain("Xu Shu", Shown(screen, 5));
            string sent = run.Received;
            Assert.Contains("5,16 {tid: 9002, hero_id: 11000001, place: 2}", sent);
            // The first EquipWeaponItem click on the worn sword (tid 9001) sends the take-off.
            Assert.Contains("5,17 {tid: 9001}", sent);
            // The level check is local: the refused item, tid 9007, must produce no 5,16 request.
            Assert.DoesNotContain("5,16 {tid: 9007", sent);
            Assert.Contains("5,18 {hero_id: 11000001}", sent);
            // The refused dismissal of the lineup hero sends nothing; only the confirmed dismissal
            // of 11000003 reaches the server.
            Assert.DoesNotContain("2,32 {hero_id: 11000001}", sent);
            Assert.Contains("2,32 {hero_id: 11000003}", sent);
        }
    }

    /// <summary>
    /// The 2_6.json override gives three slots: slot 1 already trains Guan Ping with status 1, slot
    /// 2 is open and empty at level 2, and slot 3 has no status and is offered for sale.
    /// </summary>
    [Fact]
    public void J15_TrainAHeroRaiseASlotClearTheCooldownOpenASlot()
    {
        // Slot 1 trains Guan Ping until 2033, slot 2 is open and empty, slot 3 is for sale.
        string reply = "{ \"type\": \"TraingListValue\", \"data\": { " + Ok + ", \"traningList\": ["
            + "{ \"id\": 1, \"pos_id\": 1, \"level\": 1, \"ctime\": 2000000000, \"status\": 1, \"hero_id\": 11000002 },"
            + "{ \"id\": 2, \"pos_id\": 2, \"level\": 2, \"status\": 1 }, { \"id\": 3, \"pos_id\": 3, \"level\": 1 } ] } }";
        using (GameRun run = new GameRun(("2_6.json", reply)) { Debug = true })
        {
            // Renderer indices are pos_id minus 1. Renderer0 is pos 1, the Up and time clicks,
            // which send 2,23 and 2,26. Renderer1 is pos 2, the new training. Renderer2 is pos 3,
            // the purchase sent as 2,31.
            string screen = run.Play(OpenGenerals("click TabItemRender1", "show UIRoot/City/Generals/TabView1",
                "click GeneralsTraningItemRenderer1/null/heroBg", "click Layout/GeneralHeadItemRenderer1", "show UIRoot/LabelAlert",
                "click Layout/GeneralHeadItemRenderer0", "click Btn_type2",
                "click GeneralsTraningItemRenderer0/Up", "click btnYes",
                "click GeneralsTraningItemRenderer0/body/times/time", "click btnYes",
                "click GeneralsTraningItemRenderer2/buy/Btn_Buy"));

            string slots = Shown(screen, 0);
            Assert.Contains("GeneralsTraningItemRenderer0/body/lbName label=\"Guan Ping\"", slots);
            // The open level-2 slot shows its experience rate even with no hero in it.
            Assert.Contains("GeneralsTraningItemRenderer1/null/exp label=\"150%\"", slots);
            Assert.Contains("GeneralsTraningItemRenderer2/buy/Btn_Buy/Label label=\"Open\"", slots);
            Assert.Contains("label=\"This hero is already training.\"", Shown(screen, 1));
            string sent = run.Received;
            // Picking Guan Ping, already training in slot 1, is refused on the client with no 2,24
            // request for him; Zhang Fei then trains in pos 2 as type 2 from Btn_type2.
            Assert.DoesNotContain("2,24 {hero_id: 11000002", sent);
            Assert.Contains("2,24 {hero_id: 11000001, training_pos_id: 2, type: 2}", sent);
            Assert.Contains("2,23 {training_pos_id: 1}", sent);
            Assert.Contains("2,26 {training_pos_id: 1}", sent);
            Assert.Contains("2,31 {training_pos_id: 3}", sent);
        }
    }

    /// <summary>
    /// The skill tab: one break through, one refused for a hero who is not ready, then a skill book
    /// learned through the item popup.
    /// </summary>
    [Fact]
    public void J16_BreakThroughAndLearnASkillBook()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Shows: 0 and 1 the skill before and after BtnUp, 2 the refusal, 3 the book popup, 4
            // the popup after Learn and confirm.
            string screen = run.Play(OpenGenerals("click TabItemRender3", "show UIRoot/City/Generals/TabView3/Skill",
                "click BtnUp", "show UIRoot/City/Generals/TabView3/Skill",
                "click GeneralHeadItemRenderer1", "click BtnUp", "show UIRoot/LabelAlert",   // not ready: refused
                "click GeneralHeadItemRenderer0", "click BtnBook", "show UIRoot/GeneralsEqulityPopup",
                "click Learn", "click btnYes", "show UIRoot/GeneralsEqulityPopup"));

            Assert.Contains("Skill/LblSkill label=\"Thunder Charge\"", Shown(screen, 0));
            Assert.Contains("Skill/LblLevel label=\"Lv.1 (100)\"", Shown(screen, 0));
            // The break through moves the skill from Lv.1 with 100 shown to Lv.2 with 0.
            Assert.Contains("Skill/LblLevel label=\"Lv.2 (0)\"", Shown(screen, 1));
            Assert.Contains("label=\"This hero's skill is not ready to break through.\"", Shown(screen, 2));
            Assert.Contains("ItemDescView/lbName label=\"[00ff00]Book of Charges[-]\"", Shown(screen, 3));
            // After learning the popup must be closed, so no clone of it appears in the last show.
            Assert.DoesNotContain("GeneralsEqulityPopup(Clone)", Shown(screen, 4));
            string sent = run.Received;
            Assert.Contains("2,25 {}", sent);
            Assert.Contains("2,21 {hero_id: 11000001}", sent);
            // The second head's refusal is local, so no break-through request for 11000002 exists.
            Assert.DoesNotContain("2,21 {hero_id: 11000002}", sent);
            Assert.Contains("2,22 {hero_id: 11000001, item_id: 13000001}", sent);
        }
    }

    /// <summary>
    /// Locking talents 0 and 1 succeeds, a third lock is refused, and the re-roll sends the two
    /// locked ids.
    /// </summary>
    [Fact]
    public void J17_ReRollTalentsKeepingTwoLocked()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = run.Play(OpenGenerals("click BtnDetail", "click BtnTalent",
                "show UIRoot/GeneralsTalentManage(Clone)/LblTalents",
                "click GeneralsTalentHeadItem0", "click GeneralsTalentHeadItem1", "click GeneralsTalentHeadItem2",
                "show UIRoot/LabelAlert",                                   // a third lock: refused
                "click BtnRefresh", "show UIRoot/GeneralsTalentManage(Clone)/LblTalents"));

            Assert.Contains("LblTalents label=\"Iron Will, Swift Horse, Keen Eye\"", Shown(screen, 0));
            Assert.Contains("label=\"At most two talents can be locked.\"", Shown(screen, 1));
            // Only the unlocked third talent changes, from Keen Eye to War Cry; the locked two
            // keep their [lock] mark.
            Assert.Contains("LblTalents label=\"[lock]Iron Will, [lock]Swift Horse, War Cry\"", Shown(screen, 2));
            Assert.Contains("2,20 {hero_id: 11000001, lock_talentId1: 51000001, lock_talentId2: 51000002}", run.Received);
        }
    }

    /// <summary>
    /// Medicaments: an unowned pill cannot be used, an owned one is fed into slot 1, one is
    /// compounded from slot 2's list, and slot 1 is reset.
    /// </summary>
    [Fact]
    public void J18_FeedCompoundAndResetMedicaments()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Shows: 0 the disabled use button, 1 the culture panel after feeding, 2 slot 2's
            // list, 3 slot 1 after the reset.
            string screen = run.Play(OpenGenerals("click TabItemRender4", "click Culture/Slot1",
                "click GeneralsCultureItemRenderer1", "show UIRoot/GeneralsCulturePopup(Clone)/Btn_use",   // none owned: no use
                "click GeneralsCultureItemRenderer0", "click Btn_use", "click btnYes",
                "show UIRoot/City/Generals/TabView4/Culture",
                "click Culture/Slot2", "show UIRoot/GeneralsCulturePopup(Clone)/ScrollView", // one of three fed
                "click GeneralsCultureItemRenderer0", "click Btn_up", "click GeneralsCulturePopup(Clone)/btnClose",
                "click Culture/Slot1", "click btnYes", "show UIRoot/City/Generals/TabView4/Culture/Slot1"));

            Assert.Contains("Btn_use [button disabled]", Shown(screen, 0));
            // Feeding the Minor Command Pill adds Command+5 and nothing to the other two stats.
            Assert.Contains("Culture/LblAdd label=\"Command+5 Strength+0 Intelligence+0\"", Shown(screen, 1));
            Assert.Contains("Culture/Slot1/Label label=\"Minor Command Pill\"", Shown(screen, 1));
            // The inline note says one of three was fed, so the count drops from 3 to 2.
            Assert.Contains("GeneralsCultureItemRenderer0/lbNum label=\"2\"", Shown(screen, 2));
            Assert.Contains("Slot1/Label label=\"(empty)\"", Shown(screen, 3));
            string sent = run.Received;
            // The unowned pill, item 12030067, must never be fed to the server.
            Assert.DoesNotContain("2,28 {hero_id: 11000001, item_id: 12030067", sent);
            Assert.Contains("2,30 {item_id: 12030064}", sent);
            Assert.Contains("2,28 {hero_id: 11000001, item_id: 12030064, pos: 1}", sent);
            Assert.Contains("2,29 {hero_id: 11000001, pos: 1}", sent);
        }
    }

    /// <summary>
    /// Heads dragged into the counsellor cells and the lineup. The server refuses a lineup hero as
    /// counsellor, and the client refuses a counsellor in the lineup, whether dropped on an empty
    /// cell or on a hero's card.
    /// </summary>
    [Fact]
    public void J14_DragHeroesIntoTheLineupAndTheCounsellorCells()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // The head list's renderer prefix; the index appended to it picks the hero: 0 Zhang
            // Fei, 1 Guan Ping, 2 Xu Shu.
            const string Heads = "TabView2/HeadPanel/ScrollView/ListContent/GeneralHeadItemRenderer";
            // Shows: 0 the grid, 1 the server's alert, 2 counsellor cell 2, 3 the local refusal, 4
            // the grid after Guan Ping moves, 5 power, 6 the selected name, 7 power again.
            string screen = run.Play(OpenGenerals("click TabItemRender2", "show UIRoot/City/Generals/TabView2/heroDecs/ZhenFaView/Grid",
                "drag " + Heads + "0 TabView2/JunShi/Cell1", "show UIRoot/Alert", "click btnYes",    // in the lineup: the server refuses
                "drag " + Heads + "2 TabView2/JunShi/Cell2", "show UIRoot/City/Generals/TabView2/JunShi/Cell2",
                "drag " + Heads + "2 ZhenFaView/Grid/Cell1", "show UIRoot/LabelAlert",                  // a counsellor: refused here
                "drag " + Heads + "2 ZhenFaView/Grid/Cell5/GeneralsDesignCardItemRenderer(Clone)",      // and on a hero's card
                "drag " + Heads + "1 ZhenFaView/Grid/Cell1", "show UIRoot/City/Generals/TabView2/heroDecs/ZhenFaView/Grid",
                "show UIRoot/City/Generals/TabView2/LblPower", "click TabItemRender0",                 // the counsellor selected: the lineup's power stays
                "click UIRoot/City/Generals/TabView0/HeadScrollView/ListContent/GeneralHeadItemRenderer2", "show UIRoot/City/Generals/TabView0/HeroInfo/LblName",
                "click TabItemRender2", "show UIRoot/City/Generals/TabView2/LblPower"));

            Assert.Contains("Grid/Cell4/GeneralsDesignCardItemRenderer(Clone)/Name label=\"Guan Ping\"", Shown(screen, 0));
            Assert.Contains("Grid/Cell5/GeneralsDesignCardItemRenderer(Clone)/Name label=\"Zhang Fei\"", Shown(screen, 0));
            Assert.Contains("text label=\"A hero in the lineup cannot be a counsellor.\"", Shown(screen, 1));
            Assert.Contains("Cell2/GeneralsDesignCardItemRenderer(Clone)/Name label=\"Xu Shu\"", Shown(screen, 2));
            Assert.Contains("label=\"A counsellor cannot join the lineup.\"", Shown(screen, 3));
            // Guan Ping moves from Cell4 to Cell1, so Cell4 must be empty afterwards.
            Assert.Contains("Grid/Cell1/GeneralsDesignCardItemRenderer(Clone)/Name label=\"Guan Ping\"", Shown(screen, 4));
            Assert.DoesNotContain("Grid/Cell4/", Shown(screen, 4));
            Assert.Contains("LblName label=\"Xu Shu\"", Shown(screen, 6));
            Assert.Contains("LblPower label=\"Power 1953\"", Shown(screen, 5));
            // Selecting the counsellor in the first tab must not change the lineup's power, so
            // shows 5 and 7 print the same text.
            Assert.Equal(Shown(screen, 5), Shown(screen, 7));
            string sent = run.Received;
            // The counsellor request for the lineup hero is still sent; it is the server's reply
            // that refuses it.
            Assert.Contains("2,27 {hero_id: 11000001, pos: 1}", sent);
            Assert.Contains("2,27 {hero_id: 11000003, pos: 2}", sent);
            // Neither drop of Xu Shu into the grid sends a formation request.
            Assert.DoesNotContain("6,2 {hero_id: 11000003", sent);
            Assert.Contains("6,2 {hero_id: 11000002, pos: 1, isAdd: 1, form_id: 1}", sent);
        }
    }

    /// <summary>
    /// Two runs: the default account is below the runes' opening level, and the veteran account
    /// opens the runes tab and works a rune through equip, three strengthens, unload and sale.
    /// </summary>
    [Fact]
    public void J19_RunesOpenAtTheirLevelEquipStrengthenUnloadSell()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Level 12, below XmlBuild "Runes".open_point 30: five tabs, no runes tab.
            string tabs = run.Play(OpenGenerals("show UIRoot/City/Generals/Window/ScrollView"));
            // With five tabs the last is index 4, the medicament tab; no tab carries the runes
            // icon.
            Assert.Contains("TabItemRender4/Icon/Sprite sprite=menu_peiyang", tabs);
            Assert.DoesNotContain("menu_fuwen", tabs);
        }
        // The stand-in's "veteran" account: level 35.
        using (GameRun run = new GameRun { Debug = true })
        {
            // Shows: 0 the equipped runes, 1 the description after equipping, 2 the name after one
            // strengthen, 3 the panel after two more, 4 gold, 5 the bag count after the sale. Each
            // strengthen waits 3 for its reply.
            string screen = run.Play(GameRun.AtHomeAs("veteran", "click Navigations/Generals", "click TabItemRender5", "show UIRoot/City/Generals/TabView5/RunesInfo",
                "click TabView5/RunesInfo/Runes1", "click ScrollView/ListContent/ItemItemRender0", "click EquipRunes/BtnEquip",
                "show UIRoot/GeneralsRunesPopup(Clone)/RunesInfo/RunesDise",
                "click Toggle/Toggle0", "click RunesEquip/BtnStrengthen", "wait 3",
                "show UIRoot/GeneralsRunesPopup(Clone)/RunesEquipInfo/RunesEquip/LblRunesName",
                "click RunesEquip/BtnStrengthen", "wait 3", "click RunesEquip/BtnStrengthen", "wait 3", // past level 3
                "show UIRoot/GeneralsRunesPopup(Clone)/RunesEquipInfo/RunesEquip",
                "click RunesEquip/BtnUnload", "click btnYes",
                "click ScrollView/ListContent/ItemItemRender0", "click EquipRunes/BtnSale",
                "show UIRoot/City/AnchorTopRight/InfoGrid/Gold", "show UIRoot/GeneralsRunesPopup(Clone)/LblBagNum"));

            Assert.Contains("RunesInfo/Runes0/SprRunesIcon/Icon sprite=runes_1", Shown(screen, 0));
            Assert.Contains("RunesDise/Runes1/SprRunesIcon/Icon sprite=runes_2", Shown(screen, 1));
            Assert.Contains("LblRunesName label=\"[00ff00]Rune of Might+2[-]\"", Shown(screen, 2));
            Assert.Contains("LblRunesName label=\"[00ff00]Rune of Might+4[-]\"", Shown(screen, 3));
            Assert.Contains("LblRunesStrengthenCostNum label=\"1700\"", Shown(screen, 3));
            Assert.Contains("Gold/Label label=\"58300\"", Shown(screen, 4));
            Assert.Contains("LblBagNum label=\"1/200\"", Shown(screen, 5));
            string sent = run.Received;
            // Runes1 is the second slot, so the equip goes out with pos 2.
            Assert.Contains("30,2 {id: 702, heroid: 11000001, pos: 2}", sent);
            Assert.Contains("30,4 {id: 701}", sent);
            Assert.Contains("30,3 {id: 701}", sent);
            Assert.Contains("30,5 {id: 703}", sent);
        }
    }
}
