/*
 * Runs the town and economy scenarios through GameRun from the town: each opens a building menu,
 * tab or top-bar tip, acts, and then checks the dumped screen and the server's request log. Play
 * trims the screen so it starts at the first "> wait 3" echo, which leaves the sign-in part out of
 * every match. Last narrows it further to the final show dump, so an assertion holds for the end
 * state rather than anywhere in the run. Refused actions are checked twice: by their alert text,
 * and by the absence or single count of their request line. Scenarios needing a wrecked building,
 * a hall at level 60 or active buffs use the veteran account.
 */
using Xunit;

/// <summary>
/// The town and economy jobs (J4–J12): each signs in, reaches its screen from Home as a player does
/// (a building and its menu, a tab, the top bar) and checks what shows and what the server got.
/// </summary>
public class TownJobTests
{
    /// <summary>Signs in, enters the town, runs the commands; returns the screen (from the town on).</summary>
    static string Play(GameRun run, params string[] commands)
    {
        // The text PlayAtHome returns echoes each command after "> ", which is what the cut below
        // searches for.
        string screen = run.PlayAtHome(commands);
        // IndexOf gives -1 when the echo is missing, and Substring then throws, failing the test
        // instead of matching the whole run.
        return screen.Substring(screen.IndexOf("> wait 3"));
    }

    /// <summary>
    /// Text from the last show echo to the end: assertions on it see only the final dump, such as
    /// the gold after the salary rather than before it.
    /// </summary>
    static string Last(string screen) => screen.Substring(screen.LastIndexOf("> show"));

    [Fact]
    public void J4_CollectFromFarmAndHousesAndDrawTheSalary()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // The farm and the house are collected, then the salary is drawn from the Process tab;
            // InfoGrid is dumped before and after.
            string screen = Play(run, "click BuildTransform/Farm", "show UIRoot/City/AnchorTopRight/InfoGrid",
                "click BuildTransform/House", "click BuildTransform/House", "click CircleList/menu2", "show UIRoot/City/Process/TabView0",
                "click All/zhengGold", "click All/get", "show UIRoot/City/Process/TabView0/All/get", "show UIRoot/City/AnchorTopRight/InfoGrid");
            Assert.Contains("InfoGrid/Forage/Label label=\"74700\"", screen);
            Assert.Contains("TabView0/All/zhengLiang/num label=\"0\"", screen);
            // The get counter reads 1 / 1 in the first Process dump and 0 / 1 after the draw.
            Assert.Contains("TabView0/All/get/leave label=\"[ffffff]1 / 1[-]\"", screen);
            Assert.Contains("All/get/leave label=\"[ff0000]0 / 1[-]\"", screen);
            // Checked on the last dump only, so the gold is the value after the salary.
            Assert.Contains("InfoGrid/Gold/Label label=\"61200\"", Last(screen));
            // Collect requests go out as 3,5 with the building id and a proc value, and the salary
            // as 3,6 {}.
            foreach (string sent in new[] { "3,5 {bid: 22000008, proc: 0}", "3,5 {bid: 22000004, proc: 0}", "3,5 {bid: 22000004, proc: 1}", "3,6 {}" })
                Assert.Contains(sent, run.Received);
        }
    }

    [Fact]
    public void J5_UpgradeABuildingAndSeeTheQueues()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // btnUpGrade is clicked twice: the first click raises the Training building from level
            // 2 to 3, and the second is refused with the town hall alert.
            string screen = Play(run, "click BuildTransform/Training", "click CircleList/menu1", "show UIRoot/City/Training/TabView0",
                "click btnUpGrade", "click btnUpGrade", "show UIRoot/LabelAlert", "click Canvas/btnClose", "show UIRoot/City/Home/BuildScalePanel/BuildTransform/Training",
                "click BuildTransform/House", "click BuildTransform/House", "click CircleList/menu2", "click TabItemRender1", "show UIRoot/City/Process/TabView1",
                "click ProcessBuildColdItemRenderer2/add", "click btnYes", "show UIRoot/City/Process/TabView1");
            Assert.Contains("TabView0/Current/level label=\"Level 2\"", screen);
            Assert.Contains("TabView0/Next/needGold label=\"[ffffff]4950[-]\"", screen);
            Assert.Contains("LabelAlert(Clone)/label label=\"Upgrade the town hall first\"", screen);
            Assert.Contains("BuildTransform/Training/Info/lbLevel label=\"3\"", screen);
            // Queue 1 shows 00:08:00 in the first Process dump; queue 2, after add and btnYes,
            // reads 00:00:00 at the end.
            Assert.Contains("ProcessBuildColdItemRenderer1/Label label=\"[ff0000]Queue 00:08:00[-]\"", screen);
            Assert.Contains("ProcessBuildColdItemRenderer2/Label label=\"Queue 00:00:00\"", Last(screen));
            // A single 3,2 line proves the refused second upgrade sent nothing.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("3,2 "));
            Assert.Contains("3,2 {bid: 22000005, fast: 0}", run.Received);
            Assert.Contains("3,3 {}", run.Received);
        }
    }

    [Fact]
    public void J5_RepairAWreckedBuildingAndSpeedUpAQueue()
    {
        using (GameRun run = new GameRun { Debug = true, Account = "veteran" })
        {
            string screen = Play(run, "click BuildTransform/Storage", "click CircleList/menu1", "show UIRoot/City/Storage/TabView0",
                "click btnRepair", "show UIRoot/City/Storage/TabView0", "click Canvas/btnClose",
                "click BuildTransform/House", "click BuildTransform/House", "click CircleList/menu2", "click TabItemRender1",
                "click ProcessBuildColdItemRenderer0/sub", "click btnYes", "show UIRoot/City/Process/TabView1");
            // The wrecked building shows its broken note first, and then the upgrade button once
            // btnRepair has sent 3,7.
            Assert.Contains("TabView0/lbBroken label=\"Wrecked in an attack", screen);
            Assert.Contains("TabView0/Build/btnUpGrade [button]", screen);
            Assert.Contains("3,7 {bid: 22000006}", run.Received);
            Assert.Contains("ProcessBuildColdItemRenderer0/Label label=\"Queue 00:00:00\"", Last(screen));
            // Speeding up queue row 0 with sub and btnYes sends id 1, and the row then reads
            // 00:00:00.
            Assert.Contains("3,4 {id: 1, type: 0}", run.Received);
        }
    }

    [Fact]
    public void J6_FreeActionsAndTheDailyListLeadToTheirActivities()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = Play(run, "click BuildTransform/House", "click BuildTransform/House", "click CircleList/menu2", "click TabItemRender2",
                "show UIRoot/City/Process/TabView2", "click BuildScrollView/ListContent/ProcessBuildItemRenderer0", "show UIRoot/City/Expedition",
                "click Navigations/Daily", "show UIRoot/City/Daily");
            // Free action row 1 is Mines, showing 2/5; clicking row 0 opens the Expedition screen.
            Assert.Contains("ListContent/ProcessBuildItemRenderer1/name label=\"Mines\"", screen);
            Assert.Contains("ListContent/ProcessBuildItemRenderer1/show label=\"[ffffff]2/5[-]\"", screen);
            Assert.Contains("UIRoot/City/Expedition/", screen);
            Assert.Contains("UIRoot/City/Daily/", Last(screen));
            Assert.Contains("3,8 {}", run.Received);
        }
    }

    [Fact]
    public void J7_RecruitTroopsWithinTheCap()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Recruits 100, then asks for 99999; the second amount is over the cap and is refused
            // before any request.
            string screen = Play(run, "click BuildTransform/Training", "click CircleList/menu2", "type TabView1/Input 100", "click btnRecruit",
                "type TabView1/Input 99999", "click btnRecruit", "show UIRoot/LabelAlert", "show UIRoot/City/Training/TabView1");
            Assert.Contains("label=\"100 troops recruited\"", screen);
            // Troops read 4300/10000 after the first recruit, so the room left is 10000 - 4300 =
            // 5700, the number the alert names.
            Assert.Contains("label=\"You can recruit at most 5700 more troops\"", screen);
            Assert.Contains("TabView1/lbArmy label=\"Troops 4300/10000\"", Last(screen));
            Assert.Contains("8,7 {num: 100}", run.Received);
            // The refused amount never reaches the server as 8,7.
            Assert.DoesNotContain("8,7 {num: 99999}", run.Received);
        }
    }

    [Fact]
    public void J8_DevelopCommerceInTheMeetingHall()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // btnUp on the first row, which needs hall level 4, is refused; row 1 then develops.
            string screen = Play(run, "click BuildTransform/Meeting", "click CircleList/menu2", "show UIRoot/City/Meeting/TabView1",
                "click btnUp", "show UIRoot/LabelAlert", "click ListContent/MeetingHeadItemRenderer1", "click btnUp", "show UIRoot/LabelAlert");
            Assert.Contains("TabView1/lbName label=\"Trade Roads\"", screen);
            Assert.Contains("TabView1/lbCost label=\"Next level: 2000 gold, hall level 4\"", screen);
            Assert.Contains("label=\"Needs meeting hall level 4\"", screen);
            Assert.Contains("label=\"Developed\"", Last(screen));
            // No 8,2 goes out for business 101, while row 1 sends 102.
            Assert.DoesNotContain("8,2 {business_id: 101}", run.Received);
            Assert.Contains("8,2 {business_id: 102}", run.Received);
        }
    }

    [Fact]
    public void J8_DevelopMilitaryTechnologyFromHallLevel60()
    {
        using (GameRun run = new GameRun { Debug = true, Account = "veteran" })
        {
            string screen = Play(run, "click BuildTransform/Meeting", "click CircleList/menu2", "click TabItemRender3",
                "show UIRoot/City/Meeting/TabView3", "click ListContent/MeetingHeadItemRenderer1", "click btnUp", "show UIRoot/LabelAlert");
            Assert.Contains("TabView3/lbName label=\"Drill\"", screen);
            Assert.Contains("TabView3/lbCost label=\"Next level: 1000 gold, hall level 60\"", screen);
            // Exactly one Developed line appears in the final alert dump: the tech on row 1, sent
            // as tech_id 2.
            Assert.Single(Last(screen).Split('\n'), l => l.Contains("label=\"Developed\""));
            Assert.Contains("8,3 {}", run.Received);
            Assert.Contains("8,4 {tech_id: 2}", run.Received);
        }
    }

    [Fact]
    public void J9_SwitchAndLevelUpFormations()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = Play(run, "click BuildTransform/Meeting", "click CircleList/menu2", "click TabItemRender2", "click btnUse",
                "show UIRoot/LabelAlert", "click ListContent/MeetingHeadItemRenderer1", "click btnUse", "show UIRoot/City/Meeting/TabView2",
                "click btnUp", "show UIRoot/LabelAlert");
            // btnUse on the formation already in use is refused; row 1, the Wedge Formation, is
            // put in use (6,3) and then levelled (6,4), both as form_id 2.
            Assert.Contains("label=\"This formation is in use\"", screen);
            Assert.Contains("TabView2/lbName label=\"Wedge Formation\"", screen);
            Assert.Contains("TabView2/lbOn label=\"This formation is in use\"", screen);
            Assert.Contains("label=\"Developed\"", Last(screen));
            Assert.Contains("6,3 {form_id: 2}", run.Received);
            Assert.Contains("6,4 {form_id: 2}", run.Received);
            // The refused click on formation 1 sent no 6,3.
            Assert.DoesNotContain("6,3 {form_id: 1}", run.Received);
        }
    }

    [Fact]
    public void J10_ChangeTheLordsNameAndPortrait()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Entering the current name is refused; the new name and then portrait row 1 are
            // saved, both through 1,3.
            string screen = Play(run, "click UserInfoControl", "click btnName", "type ChangeNamePopup(Clone)/Input Zhao Yun", "click Buttons/Confirm",
                "show UIRoot/LabelAlert", "type ChangeNamePopup(Clone)/Input Zhao Zilong", "click Buttons/Confirm", "show UIRoot/City/AnchorTopLetf",
                "click btnHead", "click ListContent/ProfileImageItemRender1", "click btnSave", "click btnYes", "show UIRoot/City/Town/TabView1");
            Assert.Contains("label=\"That is already your name\"", screen);
            Assert.Contains("UserInfoControl/Name label=\"Zhao Zilong\"", screen);
            // Portrait row 1 is head id 11000002, shown as sprite h11000002.
            Assert.Contains("TabView1/Head sprite=h11000002", Last(screen));
            Assert.Contains("1,3 {nickname: Zhao Zilong}", run.Received);
            Assert.Contains("1,3 {headid: 11000002}", run.Received);
            Assert.DoesNotContain("1,3 {nickname: Zhao Yun}", run.Received);
        }
    }

    [Fact]
    public void J11_TopBarTipsBuyOrdersAndLeadToShopAndTraining()
    {
        using (GameRun run = new GameRun { Debug = true, Account = "veteran" })
        {
            // Opens each top-bar tip in turn: the buff tip, the Orders tip (whose confirm buys one
            // order), the Army tip leading to Training, and the Forage tip leading to the Shop's
            // tab 3.
            string screen = Play(run, "show UIRoot/City/AnchorTopLetf", "click Buffs/CITY-1", "show UIRoot/City/BuffTipsPopup(Clone)", "click InfoGrid/Orders", "show UIRoot/CityTipsPopup(Clone)", "click btnConfirm", "click btnYes",
                "show UIRoot/City/AnchorTopRight/InfoGrid/Orders", "click InfoGrid/Army", "click btnConfirm", "show UIRoot/City/Training",
                "click Canvas/btnClose", "click InfoGrid/Forage", "click btnConfirm", "show UIRoot/City/Shop/TabView3/LblOwn");
            Assert.Contains("Buffs/EQUIP-1/Icon sprite=buff_equip1", screen);
            Assert.Contains("BuffTipsPopup(Clone)/View/Label label=\"[ff0000]Rich Harvest[-]\n[000000]Grain output +10%[-]\"", screen);
            Assert.Contains("View/Label label=\"Orders 36/60. One more costs 10 gems (0 bought today).\"", screen);
            // Buying one order moves the count from 36/60 to 37/60.
            Assert.Contains("Orders/Label label=\"37/60\"", screen);
            Assert.Contains("UIRoot/City/Training/TabView1/lbArmy", screen);
            Assert.Contains("Shop/TabView3/LblOwn", Last(screen));
            // IndexOf with a start index finds 4,5 only after the buy: if 4,6 {} sits at position
            // 100, the next 4,5 {} must start past 100, and -1 for either fails the check, which
            // prints the log on failure.
            int buy = run.Received.IndexOf("4,6 {}");
            Assert.True(buy >= 0 && run.Received.IndexOf("4,5 {}", buy) > buy, run.Received);
        }
    }

    [Fact]
    public void J12_AdvanceAHeroWithMedals()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Advance is first tried on hero row 0 and refused for lack of medals; row 1 advances,
            // and its talent is then opened from the Generals screen.
            string screen = Play(run, "click BuildTransform/Camp", "click CircleList/menu2", "show UIRoot/City/Camp/TabView1", "click btnAdvance",
                "show UIRoot/LabelAlert", "click ListContent/HeroItemRender1", "click btnAdvance", "show UIRoot/City/Camp/TabView1",
                "click Camp/Window/Canvas/btnClose", "click Navigations/Generals", "click GeneralHeadItemRenderer1", "click GeneralHeadItemRenderer1",
                "click BtnTalent", "show UIRoot/GeneralsTalentManage(Clone)/LblTalents");
            Assert.Contains("TabView1/lbMedals label=\"Medals: copper 25, silver 4, gold 0\"", screen);
            Assert.Contains("label=\"Not enough medals\"", screen);
            // Dump taken after the advance: quality, grade and medals are checked here so that
            // they are proven to hold after it, not just somewhere in the run.
            string advanced = screen.Substring(screen.LastIndexOf("> show UIRoot/City/Camp/TabView1"));
            Assert.Contains("TabView1/lbQuality label=\"Quality 3\"", advanced);
            Assert.Contains("HeroItemRender1/Quality label=\"B\"", advanced);
            // Copper drops from 25 to 15, so this advance cost 10 copper medals.
            Assert.Contains("TabView1/lbMedals label=\"Medals: copper 15, silver 4, gold 0\"", advanced);
            Assert.Contains("LblTalents label=\"War Cry\"", Last(screen));
            Assert.Contains("2,5 {hero_id: 11000002}", run.Received);
            // The refused row 0 hero, 11000001, sent no 2,5.
            Assert.DoesNotContain("2,5 {hero_id: 11000001}", run.Received);
        }
    }
}
