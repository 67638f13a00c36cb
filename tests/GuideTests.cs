using System.Linq;
using Xunit;

/// <summary>
/// The new-player guide, settings and help (J68–J70), reached from the town as a player does.
/// </summary>
public class GuideTests
{
    /// <summary>One guided campaign fight: the talks, the stage the mask points at, Fight, the win's OK.</summary>
    static string[] Fight(string stage) => new[] { "click Guide/Talker", "click Guide/Talker", "click " + stage + "/Build",
        "click ExpeditionPopup/Btn_fight", "wait 25", "click btnConfirm", "wait 2" };

    [Fact]
    public void J68_NewPlayerFollowsTheGuideFromHome()
    {
        // A brand-new player (the stand-in's "newcomer" account): guide checkpoint 0, the first map's stages unbeaten, the hero's
        // sword in the bag, a finished first task above the town hall task; a sweep of the first map brings level 15.
        using (GameRun run = new GameRun { Debug = true, Account = "newcomer" })
        {
            string[] commands = new[] { "wait 2", "show UIRoot/City/Guide/Talker" }.Concat(Fight("build0")).Concat(Fight("build1")).Concat(new[]
            {
                // 300/400: the hero's weapon from the gear place of the heroes tab, then equip all.
                "click Guide/Talker", "wait 1", "click Guide/Talker", "click Navigations/Generals", "wait 1", "click EquipWeaponItem", "wait 0.5",
                "show UIRoot/GeneralsItemPopup", "click ItemItemRender0", "wait 0.5", "click Grid/right/BtnEquipment",
                "click GeneralsItemPopup(Clone)/close", "wait 1", "show UIRoot/City/Guide/Talker", "click Guide/Talker", "wait 0.5",
                "click Btn_anto", "wait 1", "click Generals/Window/Canvas/btnClose", "wait 1", "click Guide/Talker",
            }).Concat(Fight("build2").Skip(2)).Concat(new[]
            {
                // 500-800: home, a name (the old one refused), the tasks and the finished task's reward.
                "click Guide/Talker", "click CityToggle/Home", "wait 1", "click Guide/Talker",
                "type ChangeNamePopup(Clone)/Input Zhao Yun", "click Buttons/Confirm", "show UIRoot/LabelAlert",
                "type ChangeNamePopup(Clone)/Input Liu Bei", "click Buttons/Confirm", "wait 1", "click Guide/Talker", "click Guide/Talker",
                "click Navigations/Task", "wait 1", "click Guide/Talker", "wait 1", "click TaskItemRenderer0/Finish", "wait 1", "click btnConfirm",
                // 900/1000: the town hall task's Go opens the Town, its upgrade; the tasks again.
                "click Guide/Talker", "wait 1", "click TaskItemRenderer1/Go", "wait 1", "click Guide/Talker", "wait 1",
                "click Town/TabView0/Build/btnUpGrade", "wait 2", "click Town/Window/Canvas/btnClose", "wait 2", "click Guide/Talker", "wait 1",
                "click Navigations/Task", "wait 1", "click TaskItemRenderer0/Finish", "wait 1", "click btnConfirm", "click Task/Window/Canvas/btnClose",
                // 1100-1400: the tavern's gold vein twice, the harvest, a summon.
                "wait 1", "click Guide/Talker", "wait 1", "click Guide/Talker", "wait 1", "click Type2/BtnGold", "wait 1", "click Guide/Talker",
                "wait 1", "click Type2/BtnGold", "wait 1", "click Guide/Talker", "wait 1", "click Type2/BtnHarvest", "wait 1", "click Guide/Talker",
                "wait 1", "click Tavern/Window/ScrollView/ListContent/TabItemRender1", "wait 1", "click Guide/Talker", "wait 1",
                "click TavernSummonItemRenderer0", "wait 1", "click TabView1/up", "wait 1", "click Tavern/Window/Canvas/btnClose", "wait 1",
                // 1500: the formation tab, a hero dragged into the lineup.
                "click Guide/Talker", "click Guide/Talker", "click Navigations/Generals", "wait 1",
                "click Generals/Window/ScrollView/ListContent/TabItemRender2", "wait 1", "click Guide/Talker", "wait 1", "show UIRoot/City/Guide/Hand",
                "drag TabView2/HeadPanel/ScrollView/ListContent/GeneralHeadItemRenderer1 ZhenFaView/Grid/Cell2", "wait 1", "show UIRoot/City/Guide/Talker",
                // 1600/1700: training a hero in the free slot; a task reward.
                "click Guide/Talker", "wait 1", "click Guide/Talker", "click Generals/Window/ScrollView/ListContent/TabItemRender1", "wait 1",
                "click Guide/Talker", "wait 1", "click GeneralsTraningItemRenderer0/null/heroBg", "wait 1", "click Layout/GeneralHeadItemRenderer0",
                "wait 1", "click GeneralsTraningTypePopup(Clone)/Btn_type1", "wait 1", "click Generals/Window/Canvas/btnClose", "wait 1",
                "click Guide/Talker", "wait 1", "click Navigations/Task", "wait 1", "click TaskItemRenderer0/Finish", "wait 1", "click btnConfirm",
                "click Task/Window/Canvas/btnClose", "wait 1",
                // 1800/1900: the chapter's fourth stage, then home; the smithy block begins.
                "click Guide/Talker", "click Navigations/Expedition", "wait 1", "click build3/Build", "click ExpeditionPopup/Btn_fight", "wait 25",
                "click btnConfirm", "wait 2", "show UIRoot/City/Guide/Talker", "click Guide/Talker", "click Guide/Talker", "click CityToggle/Home", "wait 2",
                "show UIRoot/City/Guide",
                // 2100: the smithy's Upgrade menu opens its window, the player picks Strengthen and strengthens the sword.
                "click BuildTransform/Smithy", "wait 1", "click Smithy/BuildMenuPopup(Clone)/CircleList/menu1", "wait 1", "show UIRoot/City/Smithy/TabView0",
                "click Smithy/Window/ScrollView/ListContent/TabItemRender1", "wait 1", "click Guide/Talker", "wait 1",
                "click SmithyItemEquipmentRender0", "wait 1", "click TabView1/Button", "show UIRoot/LabelAlert", "wait 1", "show UIRoot/City/Guide/Talker",
                "click Guide/Talker", "wait 1", "click Smithy/Window/Canvas/btnClose", "wait 2",
                // 2200: the fourth stage again, then the farewell; the guide closes.
                "click Navigations/Expedition", "wait 1", "click build3/Build", "click ExpeditionPopup/Btn_fight", "wait 25", "click btnConfirm",
                "wait 2", "show UIRoot/City/Guide/Talker", "click Guide/Talker", "wait 2", "show UIRoot/City/Guide",
                // Later, a sweep of the first stage brings level 15, which opens the FanXian Altar with its own guide.
                "click build0/Build", "click ExpeditionPopup/Btn_sweep", "click Btn_once", "wait 1", "show UIRoot/City/Guide", "click Guide/Talker", "wait 1",
                "show UIRoot/City/Guide",
                "click BuildTransform/FanXian", "wait 1", "click FanXian/BuildMenuPopup(Clone)/CircleList/menu0", "wait 1", "show UIRoot/City/Guide/Talker",
                "click Guide/Talker", "wait 2", "show UIRoot/City/Guide", "show UIRoot/City/FanXian/Window/Canvas",
            }).ToArray();
            string screen = run.PlayAtHome(commands);
            string[] sent = run.Received.Split('\n');
            // Each block saved its checkpoint with the server, in order (blocks 6 and 20 have no steps).
            Assert.Equal("1 2 3 4 5 7 8 9 10 11 12 13 14 15 16 17 18 19 21 22",
                string.Join(" ", sent.Where(l => l.StartsWith("1,4 ")).Select(l => l.Substring("1,4 {step_id: ".Length).TrimEnd('}'))));
            Assert.Contains("Guide/Talker/girl/Label label=\"Rebels near our walls! Let us drive them off.\"", screen);
            Assert.Equal(new[] { "24100001", "24100002", "24100003", "24100004", "24100004" }, sent.Where(l => l.StartsWith("77,1 ")).Select(l => l.Split("npc_id: ")[1].Split(',')[0]));
            Assert.Contains("GeneralsItemPopup(Clone)/ScrollView/Layout/ItemItemRender0/Icon sprite=equip_12000001", screen);
            Assert.True(run.Got("5,16 {tid: 9001, hero_id: 11000001, place: 1}"));
            Assert.Contains("Guide/Talker/girl/Label label=\"Equip all your generals at once.\"", screen);
            Assert.True(run.Got("5,18 {hero_id: 11000001}"));
            // Keeping the old name is refused with the game's message, without a request.
            Assert.Contains("label=\"That is already your name\"", screen);
            Assert.Single(sent, l => l.StartsWith("1,3 "));
            Assert.True(run.Got("1,3 {nickname: Liu Bei}"));
            Assert.True(run.Got("11,2 {id: 1, task_id: 3}"));
            Assert.True(run.Got("3,2 {bid: 22000001, fast: 0}"));
            Assert.Equal(2, sent.Count(l => l == "2,15 {user_id: 10001, type: 10}"));
            Assert.True(run.Got("2,17 {user_id: 10001}"));
            Assert.True(run.Got("2,11 {hero_id: 11000011}"));
            // The hand shows the drag with a copy of the second head; the drop seats the hero.
            Assert.Contains("Guide/Hand/HeroItemRender(Clone)/Name label=\"Guan Ping\"", screen);
            Assert.True(run.Got("6,2 {hero_id: 11000002, pos: 2, isAdd: 1, form_id: 1}"));
            Assert.Contains("Guide/Talker/girl/Label label=\"A strong formation wins battles.\"", screen);
            Assert.True(run.Got("2,24 {hero_id: 11000001, training_pos_id: 1, type: 1}"), run.Received);
            Assert.Contains("Guide/Talker/girl/Label label=\"A famous general stands in the way.\"", screen);
            // The smithy: Upgrade opens its window, the guide waits for the Strengthen tab, the sword is strengthened.
            Assert.Contains("UIRoot/City/Smithy/TabView0/lbName label=\"Smithy\"", screen);
            Assert.True(run.Got("5,7 {tid: 9001}"));
            Assert.Contains("label=\"Strengthened to Lv.4\"", screen);
            Assert.Contains("Guide/Talker/girl/Label label=\"Stronger already!\"", screen);
            // The fourth stage once more (the map stays on its chapter), the farewell; then the guide closes.
            Assert.Contains("Guide/Talker/girl/Label label=\"You are ready to rule, my lord. Good luck!\"", screen);
            Assert.Contains("> show UIRoot/City/Guide\n> click build0/Build", screen);
            // The sweep's level 15 opens the FanXian Altar: its guide leads through the building's menu into it, then closes.
            Assert.True(run.Got("4,7 {map_id: 24000001, npc_id: 24100001, type_army: 1, num: 1}"));
            Assert.Contains("Guide/Talker/girl/Label label=\"A new feature is open: FanXian Altar!\"", screen);
            Assert.Contains("Guide/Talker/girl/Label label=\"Offer genuine energy at the altar to summon heroes.\"", screen);
            Assert.Contains("> show UIRoot/City/Guide\n> show UIRoot/City/FanXian/Window/Canvas\nUIRoot/City/FanXian/Window/Canvas/Title/Label label=\"FanXian Altar\"", screen);
        }
    }

    [Fact]
    public void J68_LevelEightOpensTheTreasureHuntWithItsGuide()
    {
        // A level 7 lord taps the full farm; the reply's push brings level 8, which opens the Treasure Hunt (XmlBuild guide_step 64).
        using (GameRun run = new GameRun(("1_2.json", GameRun.Reply("1_2.json", "\"level\": 12", "\"level\": 7")),
            ("3_5.bid=22000008.json", GameRun.Reply("3_5.bid=22000008.json", "\"value\": 74700 }", "\"value\": 74700 }, { \"type\": \"level\", \"value\": 8 }"))) { Debug = true })
        {
            string screen = run.PlayAtHome("click BuildTransform/Farm", "wait 1", "show UIRoot/City/Guide/Talker", "click Guide/Talker",
                "click Navigations/Daily", "wait 2", "click DailyItemRender3", "wait 1", "show UIRoot/City/Guide/Talker", "click Guide/Talker",
                "wait 2", "show UIRoot/City/Guide", "show UIRoot/City/Treasury/Window/Canvas");
            Assert.True(run.Got("3,5 {bid: 22000008, proc: 0}"));
            Assert.Contains("Guide/Talker/girl/Label label=\"A new feature is open: Treasure Hunt!\"", screen);
            Assert.Contains("Guide/Talker/girl/Label label=\"Search the treasure maps for riches.\"", screen);
            // The guide has closed over the Treasure Hunt the player opened from the Daily list.
            Assert.Contains("> show UIRoot/City/Guide\n> show UIRoot/City/Treasury/Window/Canvas\nUIRoot/City/Treasury", screen);
        }
    }

    [Fact]
    public void J69_SettingsAreKeptPushesSentAndServerChanged()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            const string tab = "UIRoot/City/Setting/TabView";
            string first = run.PlayAtHome("click More", "click MoreMenu/Setting", "show Audio", "click togMusic", "show Audio", "click btnBBS", "click btnKefu",
                "click TabItemRender2", "click TabView2/ToggleView/listContent/SetToggleItemRender1/Toggle", "click lbAllPush/Toggle", "show " + tab + "2",
                "click TabItemRender3", "click TabView3/ToggleView/listContent/SetToggleItemRender0/Toggle", "show " + tab + "3",
                "click Setting/Window/Canvas/btnClose");
            // Music off stops the town's music at once.
            Assert.Contains("> show Audio\nAudio [playing city]\n> click togMusic\n> show Audio\n> click btnBBS", first);
            Assert.Contains("OpenURL: https://forum.example.org/", first);
            Assert.Contains("OpenURL: https://support.example.org/", first);
            // The server's push settings (boss off) show; each change is sent, the master switch with its own id.
            Assert.Contains("listContent/SetToggleItemRender2 label=\"World boss appears\"", first);
            Assert.Contains("TabView2/ToggleView/listContent/SetToggleItemRender2/Toggle [off]", first);
            Assert.True(run.Got("1,6 {id: 2, val: 0, batch: 0}"));
            Assert.True(run.Got("1,6 {id: 1, val: 0, batch: 0}"));
            Assert.Contains("TabView3/ToggleView/listContent/SetToggleItemRender0 label=\"Confirm gold for mines\"", first);
            Assert.Contains("TabView3/ToggleView/listContent/SetToggleItemRender0/Toggle [off]", first);

            // Restarted (a release build: the last button changes server): the choices are kept.
            run.Debug = false;
            string second = run.Play("click EnterButton", "wait 3", "click More", "click MoreMenu/Setting", "show " + tab + "0",
                "click TabItemRender3", "show " + tab + "3", "click TabItemRender0", "click btnReport", "show UIRoot/Login/Bottom");
            Assert.Contains("TabView0/togMusic [off]", second);
            Assert.Contains("TabView0/togSound [on]", second);
            Assert.Contains("TabView3/ToggleView/listContent/SetToggleItemRender0/Toggle [off]", second);
            Assert.Contains("TabView3/ToggleView/listContent/SetToggleItemRender1/Toggle [on]", second);
            Assert.Contains("btnReport/Label label=\"Change server\"", second);
            Assert.Contains("UIRoot/Login/Bottom/EnterButton", second.Substring(second.LastIndexOf("> show")));
        }
    }

    [Fact]
    public void J70_ReadHelpAndBindTheAccount()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            const string help = "UIRoot/City/Help/View/";
            string screen = run.PlayAtHome("click More", "click MoreMenu/Setting", "click btnHelp", "show UIRoot/City/Help",
                "click Title2", "click Title2/Tween/1", "show UIRoot/City/Help/View", "click Help/Window/Canvas/btnClose",
                "click TabItemRender1", "show UIRoot/City/Setting/TabView1", "click btnBind", "show UIRoot/BindAccountPopup",
                "click BindAccountPopup(Clone)/btnBind", "show UIRoot/LabelAlert", "click BindAccountPopup(Clone)/btnClose",
                "click btnBind", "show UIRoot/BindAccountPopup");
            Assert.Contains(help + "TitleScrollView/ListContent/Title1/lbTitle label=\"Town\"", screen);
            Assert.Contains(help + "TitleScrollView/ListContent/Title2/Tween/1/Label label=\"Training\"", screen);
            Assert.Contains(help + "TextScrollView/Label label=\"Tap a building to open its menu.\nUpgrading the town hall opens new buildings.\"", screen);
            Assert.Contains(help + "TextScrollView/Label label=\"Training gives experience while you are away.\"", screen);
            Assert.Contains("ListContent/Title1 [off]", screen);
            Assert.Contains("TabView1/lbAccount label=\"Account: Zhao Yun\"", screen);
            Assert.Contains("TabView1/lbServer label=\"Server: S1 Red Cliff\"", screen);
            Assert.Contains("lbState label=\"Guest account: bind it to keep your progress on any device.\"", screen);
            Assert.Contains("label=\"Account bound\"", screen);
            // Bound once: the popup shows the channel and offers no second binding.
            string last = screen.Substring(screen.LastIndexOf("> show"));
            Assert.Contains("lbState label=\"Bound to facebook.\"", last);
            Assert.DoesNotContain("btnBind", last);
            Assert.Single(screen.Split('\n'), l => l.Contains("PlatformManager.Bind facebook"));
        }
    }
}
