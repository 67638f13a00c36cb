using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Family jobs, part two (J56–J61): the activities tab of the Family Hall (boss, Tianxia tournament, temple,
/// obsidian circle, banquet, tasks) and a world city's famous-city contest.
/// </summary>
public class FamilyWarTests
{
    /// <summary>
    /// These clicks go from Home to the Family building, then its first menu entry, then
    /// TabItemRender3. Play puts them before every script that does not start at World.
    /// </summary>
    static readonly string[] AtActivities = { "click BuildTransform/Family", "click Family/BuildMenuPopup(Clone)/CircleList/menu0", "click TabItemRender3" };

    /// <summary>From Home, the world map's city Ye and its city war menu entry.</summary>
    const string World = "click CityToggle/World";

    /// <summary>
    /// Signs in as Zhao Yun of Tiger Guard (family_place post: 1 leader, 3 member), opens the Family Hall's activities
    /// tab (unless the commands start at the World), then the commands; replies holds reply files to use instead of the stand-in's (name → text edit of it).
    /// Gives the output and what the server received.
    /// </summary>
    static string Play(out string received, int post, Dictionary<string, Func<string, string>> replies, params string[] commands)
    {
        // The params constructor runs with no replies, so it still creates the Replies folder that
        // Answer writes into below. Disposing the run stops the server and deletes the prefs
        // folder, reply overrides included.
        using (GameRun run = new GameRun { Debug = true })
        {
            replies = new Dictionary<string, Func<string, string>>(replies ?? new Dictionary<string, Func<string, string>>())
            {
                ["1_2.json"] = s => s.Replace("\"family_id\": 0, \"family_name\": \"\", \"family_place\": 0",
                    "\"family_id\": 1301, \"family_name\": \"Tiger Guard\", \"family_place\": " + post).Replace("\"huid\": \"h10001\"", "\"huid\": \"2,3,1\""),
                ["12_14.json"] = s => s.Replace("\"Family_place\": 1, \"User_id\": 10001", "\"Family_place\": " + post + ", \"User_id\": 10001"),
            };
            foreach (var reply in replies) run.Answer(reply.Key, reply.Value(GameRun.Reply(reply.Key)));
            // Only a first command exactly equal to World skips the activities prefix, and an
            // empty command list throws here. PlayAtHome also puts sign-in and entering the town
            // before everything.
            string screen = run.PlayAtHome((commands[0] == World ? new string[0] : AtActivities).Concat(commands).ToArray());
            // This is read after Play has waited for the player process, so the log covers the
            // requests the whole script caused.
            received = run.Received;
            return screen;
        }
    }

    static string Play(out string received, params string[] commands) => Play(out received, 1, null, commands);

    /// <summary>What the show at index (0 first) printed.</summary>
    static string Shown(string screen, int index)
    {
        // The screen is split at each "\n> " and only the pieces that begin with show are kept, so
        // the index counts show commands in script order. In J56, index 1 is the boss popup and
        // index 5 is the final UIRoot dump.
        string[] parts = screen.Split("\n> ").Where(p => p.StartsWith("show")).ToArray();
        // Throws IndexOutOfRangeException when fewer show outputs were printed than the index asks
        // for.
        return parts[index];
    }

    /// <summary>
    /// This is a substring match over the whole log. Order and repeat counts are not checked, and a
    /// short request also matches a longer line that contains it, so the tests count prefixes
    /// separately.
    /// </summary>
    static void Sent(string received, params string[] requests)
    {
        foreach (string request in requests) Assert.Contains(request, received);
    }

    /// <summary>
    /// Scene path prefix of the activity rows in the Family Hall's activities tab.
    /// </summary>
    const string List = "UIRoot/City/Family/TabView3/ScrollView/List/";

    [Fact]
    public void J56_FightTheFamilyBoss()
    {
        string received;
        string screen = Play(out received, "show " + List, "click FamilyActivityItemRenderer6", "click FamilyActivityItemRenderer0", "show UIRoot/FamilyBossPopup(Clone)",
            "click BtnInspire", "show UIRoot/LabelAlert", "click FamilyBossPopup(Clone)/BtnRank", "click FamilyBossRankItemRenderer0/Btn_army", "show UIRoot/FamilyBossChallengerPopup(Clone)",
            "click FamilyBossChallengerPopup(Clone)/Btn_close", "click FamilyBossRankPopup(Clone)/Btn_close", "click BtnAward", "show UIRoot/FamilyBossAwardPopup(Clone)",
            "click FamilyBossAwardPopup(Clone)/Btn_close", "click BtnAttack", "show UIRoot");
        Assert.Contains(List + "FamilyActivityItemRenderer6/FamilyLevel label=\"Opens at family Lv.3\"", screen);
        Assert.Contains(List + "FamilyActivityItemRenderer0/Name label=\"Family Boss\"", screen);
        // Index 0 is the activity list dump, so index 1 is the boss popup just after it opened.
        string boss = Shown(screen, 1);
        Assert.Contains("FamilyBossPopup(Clone)/HpBar/Label label=\"64000/100000\"", boss);
        Assert.Contains("FamilyBossPopup(Clone)/LblSelf label=\"Your hits: 2, damage 4000\"", boss);
        Assert.DoesNotContain("BtnCall", boss);
        Assert.Contains("FamilyBossChallengerPopup(Clone)/Name label=\"Huang Zhong\"", screen);
        Assert.Contains("ListHero/List/HeroItemRender1/Level label=\"Lv.15\"", screen);
        Assert.Contains("FamilyBossAwardItemRenderer1/ListAward/List/WorldBossAwardItemItemRenderer1/Num label=\"30000\"", screen);
        // The attack hands over to the battle; the hurt and end pushes show on the boss window.
        Assert.Contains("LabelAlert(Clone)/label label=\"Inspired", Shown(screen, 2));
        // Index 5 is the closing UIRoot dump taken after BtnAttack. Indices 2 to 4 are the alert,
        // challenger and award windows.
        string after = Shown(screen, 5);
        Assert.Contains("FamilyBossPopup(Clone)/LblHurt label=\"Huang Zhong dealt 4000 damage\"", after);
        Assert.Contains("Alert(Clone)/text label=\"Huang Zhong slew the boss! Your damage rank: 2 (best hit 2500)\"", after);
        Sent(received, "12,26 {type: 1}", "12,32 {}", "77,1 {battle_type: familyboss}");
        // Skipping one line and then requiring a single remaining one means exactly two 12,24
        // requests were sent.
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("12,24 ")).Skip(1));
    }

    [Fact]
    public void J56_CallTheBossBeforeFighting()
    {
        string received;
        // Changes Open_flag from 1 to 0 in the boss reply, so the popup opens with the boss not
        // out.
        var boss = new Dictionary<string, Func<string, string>> { ["12_24.json"] = s => s.Replace("\"Open_flag\": 1", "\"Open_flag\": 0") };
        string screen = Play(out received, 1, boss, "click FamilyActivityItemRenderer0", "click BtnAttack", "click BtnInspire", "show UIRoot/LabelAlert",
            "show UIRoot/FamilyBossPopup(Clone)/LblState", "click BtnCall");
        // Show 0 is the LabelAlert dump, and two of its lines carry the refusal: both the attack
        // and the inspire were stopped.
        Assert.Equal(2, Shown(screen, 0).Split('\n').Count(l => l.Contains("label=\"The boss is not out\"")));
        Assert.Contains("LblState label=\"The boss is not called yet\"", screen);
        Assert.Contains("12,25 {}", received);
        // There are exactly two 12,24 requests, and neither the 12,26 nor the 77,1 request that
        // J56 expects.
        Assert.Equal(2, received.Split('\n').Count(l => l.StartsWith("12,24 ")));
        Assert.DoesNotContain("12,26", received);
        Assert.DoesNotContain("77,1", received);
    }

    [Fact]
    public void J57_TakePartInTheTianxiaTournament()
    {
        string received;
        // Five line-up moves are scripted: a register head to seat 3, that card to seat 0, the
        // seat 0 card onto seat 0 again, the seat 1 card onto the title, and a pick through
        // BtnChange. The third move is the drop back on its own seat.
        string screen = Play(out received, "click FamilyActivityItemRenderer1", "show UIRoot/FamilyTianxiaPopup(Clone)", "click FamilyTianxiaPopup(Clone)/BtnSign",
            "drag Register/List/FamilyTianxiaHeadItemRenderer1 Grid/Seat3", "drag Seat3/FamilyDesignCardItemRenderer(Clone) Grid/Seat0",
            "drag Seat0/FamilyDesignCardItemRenderer(Clone) FamilyTianxiaRedyPopup(Clone)/Grid/Seat0", "drag Seat1/FamilyDesignCardItemRenderer(Clone) FamilyTianxiaRedyPopup(Clone)/Title",
            "click BtnChange", "click FamilyTianxiaChangePopup(Clone)/ScrollView/List/FamilyTianxiaHeadItemRenderer0", "show UIRoot/FamilyTianxiaRedyPopup(Clone)",
            "click FamilyTianxiaRedyPopup(Clone)/Btn_close", "click BtnJoiner", "show UIRoot/FamilyTianxiaJoinerPopup(Clone)", "click FamilyTianxiaJoinerPopup(Clone)/Btn_close",
            "click BtnAgainst", "click BtnVS", "show UIRoot", "click FamilyTianxiaAgainstVSItemRenderer2", "wait 2", "show UIRoot/TeamBattle/Top",
            "click TeamBattle/btnClose", "click FamilyTianxiaVSPopup(Clone)/Btn_close", "click FamilyTianxiaAgainstPopup(Clone)/Btn_close",
            "click FamilyTianxiaPopup(Clone)/BtnAward", "click FamilyTianxiaAwardItemRenderer2/Btn_give", "click btnYes", "click FamilyTianxiaAwardPopup(Clone)/Btn_close",
            "click FamilyTianxiaPopup(Clone)/BtnWar");
        Assert.Contains("FamilyTianxiaPopup(Clone)/LblSign label=\"Sign-up ends in 01:00:00\"", screen);
        Assert.Contains("FamilyTianxiaRankItemRenderer2/Rank label=\"Top.4\"", screen);
        // Ma Dai joined on seat 3 and swapped with Zhao Yun, Huang Zhong left, Wei Yan took the first free seat.
        string line = Shown(screen, 1);
        Assert.Contains("Grid/Seat0/FamilyDesignCardItemRenderer(Clone)/Name label=\"Ma Dai\"", line);
        Assert.Contains("Grid/Seat1/FamilyDesignCardItemRenderer(Clone)/Name label=\"Wei Yan\"", line);
        Assert.Contains("Grid/Seat3/FamilyDesignCardItemRenderer(Clone)/Name label=\"Zhao Yun\"", line);
        Assert.Contains("Register/List/FamilyTianxiaHeadItemRenderer0/Name label=\"Huang Zhong\"", line);
        // Index 3 is the UIRoot dump taken after BtnVS. The joiner check below searches the whole
        // screen instead.
        string bracket = Shown(screen, 3);
        Assert.Contains("FamilyTianxiaJoinerItemRenderer1/Name label=\"Tiger Guard\"", screen);
        Assert.Contains("Sixteen/List/FamilyTianxiaAgainstItemRenderer3/Name label=\"Jing Navy\"", bracket);
        Assert.Contains("FamilyTianxiaAgainstVSItemRenderer2/Right/Name label=\"Tiger Guard\"", bracket);
        Assert.Contains("UIRoot/TeamBattle/Top/lbAkName", screen);
        // In these expectations, the drop onto the title pairs chargNewPos -1 with flag 2. The
        // seat-to-seat move uses flag 1, and the two placements from the register or the change
        // list use flag 3.
        Sent(received, "15,3 {}", "15,7 {}", "15,8 {oldUserid: 10013, chargNewPos: 3, flag: 3}", "15,8 {oldUserid: 10013, chargNewPos: 0, flag: 1}",
            "15,8 {oldUserid: 10011, chargNewPos: -1, flag: 2}", "15,8 {oldUserid: 10012, chargNewPos: 1, flag: 3}", "15,4 {}", "15,2 {}", "15,9 {}",
            "77,4 {battle_key: tx-16-2}", "15,5 {}", "15,6 {userid: 10012}", "15,10 {}", "77,2 {battle_key: tx-16-2}");
        // Dropping a card back on its own seat sends nothing.
        Assert.Equal(4, received.Split('\n').Count(l => l.StartsWith("15,8 ")));
    }

    [Fact]
    public void J57_OnlyOfficersPickAndOnlyTheLeaderGives()
    {
        string received;
        // Post 3 repeats the officer clicks. BtnChange and Btn_give raise refusals instead of
        // opening the change list or sending 15,6.
        string screen = Play(out received, 3, null, "click FamilyActivityItemRenderer1", "click FamilyTianxiaPopup(Clone)/BtnRedy", "click BtnChange",
            "click FamilyTianxiaRedyPopup(Clone)/Btn_close", "click FamilyTianxiaPopup(Clone)/BtnAward", "click FamilyTianxiaAwardItemRenderer0/Btn_give", "show UIRoot");
        Assert.Contains("label=\"Only the leader and elders set the line-up\"", screen);
        Assert.Contains("label=\"Only the leader gives the packages\"", screen);
        Assert.DoesNotContain("FamilyTianxiaChangePopup(Clone)", screen);
        Assert.DoesNotContain("15,6", received);
    }

    [Fact]
    public void J59_TheFamilyTemple()
    {
        string received;
        // The first offering is cancelled with btnNo, so only the type 2 offering reaches the
        // server. Shows 0 and 1 are taken before and after it: the level goes from 2 to 3 and
        // construction reads 440.
        string screen = Play(out received, "click FamilyActivityItemRenderer2", "show UIRoot/FamilyTemplePopup(Clone)", "click BtnGive1", "click btnNo",
            "click BtnGive2", "click btnYes", "show UIRoot/FamilyTemplePopup(Clone)", "click FamilyTemplePopup(Clone)/BtnRank", "show UIRoot/FamilyTempleRankPopup(Clone)",
            "click FamilyTempleRankPopup(Clone)/Btn_close", "click BtnWar", "click FamilyTempleWarItemRenderer1/Btn_war", "click btnYes", "show UIRoot");
        string temple = Shown(screen, 0);
        Assert.Contains("FamilyTemplePopup(Clone)/LblLevel label=\"Temple Lv.2\"", temple);
        Assert.Contains("FamilyTempleMessageItemRenderer1/Label label=\"[e7c72f]Gan Ning[-] raided our temple, [e7c72f]Wei Yan[-] lost 2 boxes\"", temple);
        string offered = Shown(screen, 1);
        Assert.Contains("FamilyTemplePopup(Clone)/LblLevel label=\"Temple Lv.3\"", offered);
        Assert.Contains("FamilyTemplePopup(Clone)/LblExp label=\"Construction 440\"", offered);
        Assert.Contains("FamilyTempleRankItemRenderer0/Name label=\"Huang Zhong\"", screen);
        string after = Shown(screen, 3);
        // Index 3 is taken after confirming war on row 1. The war list popup is gone and the
        // temple popup is still open.
        Assert.DoesNotContain("FamilyTempleWarPopup(Clone)", after);
        Assert.Contains("UIRoot/FamilyTemplePopup(Clone)/Title", after);
        Sent(received, "16,2 {type: 2}", "16,3 {}", "16,4 {}", "16,5 {family_id: 1203}");
        Assert.DoesNotContain("16,2 {type: 1}", received);
        // Exactly two 16,1 requests are made over the whole script.
        Assert.Equal(2, received.Split('\n').Count(l => l.StartsWith("16,1 ")));
    }

    [Fact]
    public void J59_OnlyOfficersDeclareWar()
    {
        string received;
        // At post 3, BtnWar ends in the refusal and without the 16,4 request that
        // J59_TheFamilyTemple expects after BtnWar.
        string screen = Play(out received, 3, null, "click FamilyActivityItemRenderer2", "click BtnWar", "show UIRoot/LabelAlert");
        Assert.Contains("label=\"Only the leader and elders can declare war\"", screen);
        Assert.DoesNotContain("16,4", received);
    }

    [Fact]
    public void J60_CircleAndBanquet()
    {
        string received;
        // BtnCall is clicked twice, so the second click meets the once-a-day refusal. On the
        // banquet, attend comes before any banquet is on, give is confirmed and then repeated, and
        // attend is repeated; each repeat ends in an alert.
        string screen = Play(out received, "click FamilyActivityItemRenderer3", "show UIRoot/FamilyCirclePopup(Clone)", "click FamilyCirclePopup(Clone)/BtnCall",
            "click FamilyCirclePopup(Clone)/BtnCall", "show UIRoot/FamilyCirclePopup(Clone)", "show UIRoot/LabelAlert", "click FamilyCirclePopup(Clone)/Btn_close",
            "click FamilyActivityItemRenderer4", "click BtnAttend", "show UIRoot/LabelAlert", "click BtnGive", "click btnYes", "click BtnGive", "show UIRoot/LabelAlert",
            "click BtnAttend", "click BtnAttend", "show UIRoot/FamilyBanquetPopup(Clone)", "show UIRoot/LabelAlert");
        // Show 0 is taken before carving and show 1 after, so the count moves from 2/5 to 3/5 and
        // the account appears in the circle list.
        Assert.Contains("FamilyCirclePopup(Clone)/LblCount label=\"Carved 2/5\"", Shown(screen, 0));
        string carved = Shown(screen, 1);
        Assert.Contains("FamilyCirclePopup(Clone)/LblCount label=\"Carved 3/5\"", carved);
        Assert.Contains("FamilyCircleItemRenderer2/Name label=\"Zhao Yun\"", carved);
        string banquet = Shown(screen, 5);
        Assert.Contains("FamilyBanquetPopup(Clone)/LblState label=\"The banquet is on\"", banquet);
        Assert.Contains("FamilyBanquetMessageItemRenderer2/Type1 label=\"[ffff00]Zhao Yun[-][230903] attended the banquet[-]\"", banquet);
        Assert.Contains("Rank/List/FamilyBanquetItemRenderer1/Name label=\"Zhao Yun\"", banquet);
        // Show 6 holds only the last alert. The other tips came from earlier clicks, so the loop
        // searches the whole screen for them.
        string alerts = Shown(screen, 6);
        foreach (string tip in new[] { "You carved the circle today already", "No banquet is on", "A banquet is on already", "You attended this banquet already" })
        {
            Assert.Contains("label=\"" + tip + "\"", screen);
        }
        Assert.Contains("label=\"You attended the banquet\"", alerts);
        Sent(received, "16,6 {}", "16,9 {}", "16,10 {}", "16,11 {}");
        // Single 16,7, 16,10 and 16,11 requests show that the repeated clicks were refused without
        // a second request.
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("16,7 ")));
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("16,10 ")));
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("16,11 ")));
    }

    [Fact]
    public void J61_FamilyTasks()
    {
        string received;
        // Refresh comes first while a taken task is unfinished, then that task is finished. A
        // second refresh follows, then a release of row 1 ending in an alert, a release of row 0,
        // and a finish of the new task.
        string screen = Play(out received, "click FamilyActivityItemRenderer5", "show UIRoot/FamilyTaskPopup(Clone)", "click FamilyTaskPopup(Clone)/BtnRefresh", "show UIRoot/LabelAlert",
            "click BtnFinish", "show UIRoot/LabelAlert", "click BtnRefresh", "click FamilyTaskItemRenderer1/Btn_release", "click btnYes", "show UIRoot/LabelAlert", "click FamilyTaskItemRenderer0/Btn_release", "click btnYes",
            "click BtnFinish", "show UIRoot/FamilyTaskPopup(Clone)", "show UIRoot/LabelAlert");
        string open = Shown(screen, 0);
        Assert.Contains("FamilyTaskPopup(Clone)/LblNow label=\"Task: Defeat the family boss 3 times (taken by Huang Zhong) 3/3\"", open);
        Assert.Contains("FamilyTaskItemRenderer2/Btn_release [button disabled]", open);
        Assert.Contains("FamilyTaskRankItemRenderer0/Name label=\"Huang Zhong\"", open);
        // Index 4 comes after taking row 0, because shows 1 to 3 are alerts. The current task is
        // Train 2000 soldiers at 0/2000.
        string taken = Shown(screen, 4);
        Assert.Contains("FamilyTaskPopup(Clone)/LblNow label=\"Task: Train 2000 soldiers (taken by Zhao Yun) 0/2000\"", taken);
        Assert.Contains("FamilyTaskItemRenderer1/Desc label=\"Collect 10 mine outputs\"", taken);
        foreach (string tip in new[] { "Finish the task taken first", "Task done: Defeat the family boss 3 times. The rewards are sent to the members", "Not enough gold",
            "Task taken", "The task is not done yet: 0/2000" })
        {
            Assert.Contains("label=\"" + tip + "\"", screen);
        }
        Sent(received, "16,12 {}", "16,15 {}", "16,13 {task_array_str: 1_2_4}", "16,14 {task_id: 4}");
        // There is one 16,15 and one 16,13 although refresh and release were each clicked twice,
        // and no request names task 5.
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("16,15 ")));
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("16,13 ")));
        Assert.DoesNotContain("task_id: 5", received);
    }

    [Fact]
    public void J58_ContestAFamousCity()
    {
        string received;
        // The script starts with World, so Play skips the activities prefix and the clicks open
        // city Ye's menu entry 3 instead.
        string screen = Play(out received, 1, null, World, "click BuildTransform/Ye", "click Ye/BuildMenuPopup(Clone)/CircleList/menu3",
            "show UIRoot/FamilyCityPopup(Clone)", "click BtnEarning", "show UIRoot/LabelAlert",
            "click FamilyCityPopup(Clone)/BtnWar", "click Main/Btn_giveToken", "click Btn_add", "click Btn_add", "click Btn_give", "show UIRoot/FamilyCityWarPopup(Clone)/Main",
            "click Main/Btn_desc", "show UIRoot/LabelScrollPopup(Clone)", "click LabelScrollPopup(Clone)/Btn_close", "click Toggle/Message", "show UIRoot/FamilyCityWarPopup(Clone)/Message", "click Toggle/Main", "click FamilyCityItemRenderer1", "click Main/Btn_giveToken",
            "show UIRoot/Alert(Clone)/text", "click btnYes", "click FamilyCityWarPopup(Clone)/Btn_close",
            "click BtnRedy", "click BtnJoinMain", "click BtnCancel", "show UIRoot/LabelAlert", "click FamilyCityRedyPopup(Clone)/Btn_close",
            "click BtnReport", "show UIRoot/FamilyCityReportPopup(Clone)", "click First/List/FamilyCityReportItemRenderer0", "wait 2", "show UIRoot/Battle/Top",
            "click BtnKill", "show UIRoot/FamilyCityKillBangPopup(Clone)", "click FamilyCityKillBangPopup(Clone)/Btn_close",
            "click BtnAward", "click FamilyTianxiaAwardItemRenderer0/Btn_give", "show UIRoot/FamilyCityAwardPopup(Clone)",
            "click FamilyCityAwardPopup(Clone)/Btn_close", "click BtnMessage", "show UIRoot/FamilyCityMessagePopup(Clone)");
        string city = Shown(screen, 0);
        Assert.Contains("FamilyCityPopup(Clone)/LblOwner label=\"Held by Xiliang Riders (leader Ma Chao) for 12 days\"", city);
        Assert.Contains("FamilyCityPopup(Clone)/LblState label=\"Tiger Guard attacks: the war starts in 01:30:00\"", city);
        // Show 1 follows BtnEarning: the account's family attacks but does not hold the city, so
        // it earns nothing.
        Assert.Contains("label=\"Only the holding family earns from the city\"", Shown(screen, 1));
        // Index 2 is the token page after two Btn_add clicks and Btn_give, which the log records
        // as num: 3.
        Assert.Contains("Main/ListToken/List/FamilyCityWarItemRenderer1/Name label=\"Jing Navy\"", Shown(screen, 2));
        Assert.Contains("LabelScrollPopup(Clone)/ScrollView/List/LabelScrollItem(Clone) label=\"The family that gives the most tokens attacks the city.\"", Shown(screen, 3));
        Assert.Contains("FamilyCityWarMessageItemRenderer1/Label label=\"[fed46e]Zhao Yun[-] gave 40 tokens\"", Shown(screen, 4));
        // Show 5 comes after switching to city row 1. Giving tokens there opens an alert that the
        // city is protected, and confirming it sends no second 21,3.
        Assert.Contains("text label=\"The city is protected: tokens can't be given\"", Shown(screen, 5));
        Assert.Contains("label=\"You are not in the line-up\"", Shown(screen, 6));
        Assert.Contains("First/List/FamilyCityReportItemRenderer2/End label=\"Ma Chao held the city\"", Shown(screen, 7));
        Assert.Contains("UIRoot/Battle/Top", Shown(screen, 8));
        Assert.Contains("FamilyCityKillBangItemRenderer0/Name label=\"Huang Zhong\"", Shown(screen, 9));
        // The list asked again after giving (21,13) shows its two members once.
        Assert.Contains("FamilyTianxiaAwardItemRenderer1/", Shown(screen, 10));
        Assert.DoesNotContain("FamilyTianxiaAwardItemRenderer2/", Shown(screen, 10));
        Assert.Contains("Message/CityAk label=\"Tiger Guard\"", Shown(screen, 11));
        Sent(received, "21,1 {cityid: 13000003}", "21,2 {cityid: 13000003}", "21,3 {cityid: 13000003, num: 3}", "21,4 {cityid: 13000003}", "21,2 {cityid: 13000002}",
            "21,6 {cityid: 13000002, mainload: 1}", "21,8 {cityid: 13000002}", "77,2 {battle_key: cw-1}", "21,9 {cityid: 13000002}", "21,13 {cityid: 13000002}",
            "21,14 {userid: 10011, cityid: 13000002}");
        // No 21,11 or 21,7 request is sent at all, and the only 21,3 request is the first city's
        // token gift.
        Assert.DoesNotContain("21,11", received);
        Assert.DoesNotContain("21,7", received);
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("21,3 ")));
    }
}
