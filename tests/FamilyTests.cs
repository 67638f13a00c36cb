/*
 * Plays Family Hall scenarios end to end through GameRun. Each test runs a script of click, type
 * and show commands that starts at Home and enters the Family Hall. It then checks the printed
 * screen and the requests the game sent. Play chooses the starting state: without a family, or
 * with the 1_2.json reply changed to family 1301 "Tiger Guard" at place 1. Some checks scan the
 * whole output; others scan only the text after a later "> show" marker, so they judge just the
 * state after a given step.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Family jobs, part one (J52–J55): the Family Hall's window (FamilyController): find, join or found a
/// family and choose its badge; run it (posts, applications, settings, notice, hand-over, leave);
/// donate to its techs; its store and history.
/// </summary>
public class FamilyTests
{
    /// <summary>Sign in, reach Home, enter the Family Hall, then the commands.</summary>
    static string[] AtFamily(params string[] commands) => GameRun.AtHome(new[]
    {
        "click BuildTransform/Family", "click Family/BuildMenuPopup(Clone)/CircleList/menu0",
    }.Concat(commands).ToArray());

    /// <summary>Plays the commands; a member's game (leader of Tiger Guard, 12_14) when inFamily. Gives the output and what the server received.</summary>
    static string Play(out string received, bool inFamily, params string[] commands)
    {
        // The run is disposed when Play returns, so Received is read inside the using block,
        // before disposal.
        using (GameRun run = new GameRun { Debug = true })
        {
            if (inFamily)
            {
                // Reply gets the reply name and four fragments: the no-family values for
                // family_id, family_name and family_place, then the family values, then huid
                // h10001, then huid 2,3,1.
                run.Answer("1_2.json", GameRun.Reply("1_2.json",
                    "\"family_id\": 0, \"family_name\": \"\", \"family_place\": 0", "\"family_id\": 1301, \"family_name\": \"Tiger Guard\", \"family_place\": 1",
                    "\"huid\": \"h10001\"", "\"huid\": \"2,3,1\""));
            }
            // AtFamily puts the Home entry and the two Family Hall clicks ahead of the test's own
            // commands, so every script starts inside the hall.
            string screen = run.Play(AtFamily(commands));
            received = run.Received;
            return screen;
        }
    }

    /// <summary>
    /// Prefix for full list paths; for example List + "FamilyItemRenderer10" gives
    /// "UIRoot/City/Family/TabView0/ScrollView/List/FamilyItemRenderer10".
    /// </summary>
    const string List = "UIRoot/City/Family/TabView0/ScrollView/List/";

    [Fact]
    public void J52_FindJoinOrCreateAFamily()
    {
        string received;
        // Show commands use full paths so their lines can be matched exactly. Clicks use shorter
        // paths such as "FamilyItemRenderer10" or "FamilyCreatePopup(Clone)/BtnOK".
        string screen = Play(out received, false, "show " + List + "FamilyItemRenderer10", "click FamilyItemRenderer10",
            "click FamilyItemRenderer1/Normal/Btn_Join", "click FamilyItemRenderer2/Normal/Btn_Join", "show UIRoot/LabelAlert", "show " + List + "FamilyItemRenderer1/Normal",
            "click FamilyItemRenderer1/Normal/Btn_Cancel", "type Search/Input Nobody", "click Search/BtnFind", "show UIRoot/LabelAlert",
            "click BtnCreate", "type FamilyCreatePopup(Clone)/Input Xiliang", "click FamilyCreatePopup(Clone)/BtnOK", "show UIRoot/LabelAlert", 
            "click BtnCreate", "type FamilyCreatePopup(Clone)/Input Tiger Guard", "click FamilyCreatePopup(Clone)/BtnOK",
            "click Part1/List/FamilyIconPartItemRenderer3", "show UIRoot/LabelAlert", "click Part2/List/FamilyIconPartItemRenderer2", "click Part3/List/FamilyIconPartItemRenderer1",
            "click FamilyChangeIconPopup(Clone)/BtnOK", "show UIRoot");
        // These Contains checks scan the whole output, so their order does not matter and each
        // label only has to appear at some step.
        Assert.Contains(List + "FamilyItemRenderer10/More/Label label=\"More families\"", screen);
        Assert.Contains(List + "FamilyItemRenderer1/Normal/State label=\"Applied\"", screen);
        Assert.Contains("label=\"This family takes lords of Lv.15 or more\"", screen);
        Assert.Contains("label=\"No family is called Nobody\"", screen);
        Assert.Contains("label=\"The name Xiliang is taken\"", screen);
        Assert.Contains("label=\"Opens at family Lv.2\"", screen);
        // Founded: the push of family_id rebuilds the tabs and opens "My Family".
        Assert.Contains("UIRoot/City/Family/Window/ScrollView/ListContent/TabItemRender3", screen);
        Assert.Contains("UIRoot/City/Family/TabView1/Info/LblName label=\"Tiger Guard\"", screen);
        // The cut from the last "> show" keeps only the final "show UIRoot". The icon popup's
        // title may appear earlier but must be gone after BtnOK.
        Assert.DoesNotContain("FamilyChangeIconPopup(Clone)/Title", screen.Substring(screen.LastIndexOf("> show")));
        // Each request is matched as a substring of received. The "12,2" entry has no closing
        // brace, so the rest of that request is not pinned.
        foreach (string request in new[] { "12,1 {page_id: 1}", "12,1 {page_id: 2}", "12,5 {family_id: 1202}", "12,10 {family_id: 1202}",
            "12,11 {family_name: Nobody}", "12,2 {ctype: 1, family_name: Tiger Guard", "12,14 {}", "12,13 {pos1: 1, pos2: 3, pos3: 2}" })
        {
            Assert.Contains(request, received);
        }
        // Whatever else the clicks sent, no request may carry family_id 1203.
        Assert.DoesNotContain("family_id: 1203", received);
    }

    [Fact]
    public void J53_RunTheFamily()
    {
        string received;
        // Plays with inFamily true, so the game starts from the changed 1_2.json reply.
        string screen = Play(out received, true, "click FamilyMemberItemRenderer2", "show UIRoot/FamilyMemberPopup(Clone)", "click Btn_Member",
            "click FamilyMemberItemRenderer2", "click Btn_Elder", "click FamilyMemberItemRenderer1", "click Btn_Elder", "click FamilyMemberItemRenderer3", "click Btn_Elder", "show UIRoot/LabelAlert",
            "click BtnApply", "click FamilyApplyItemRenderer0/Btn_agree", "click BtnRefuseAll", "click FamilyApplyListPopup(Clone)/Btn_close",
            "click BtnSet", "click Level/BtnRight", "type FamilySetPopup(Clone)/Input Lords of Lv.31 and up.", "click FamilySetPopup(Clone)/Btn_OK",
            "click BtnNotice", "type FamilyChangeDescPopup(Clone)/Input Donate today!", "click FamilyChangeDescPopup(Clone)/BtnOK",
            "show UIRoot/City/Family/TabView1/Info",
            "click FamilyMemberItemRenderer3", "click Btn_Leader", "click btnYes", "show UIRoot/City/Family/TabView1",
            "click FamilyMemberItemRenderer1/Btn_out", "click btnYes", "show UIRoot/City/Family");
        Assert.Contains("UIRoot/FamilyMemberPopup(Clone)/BtnGroup/Btn_Leader [button]", screen);
        Assert.Contains("label=\"A family has at most 2 elders\"", screen);
        Assert.Contains("TabView1/Info/LblDesc label=\"Lords of Lv.31 and up.\"", screen);
        Assert.Contains("TabView1/Info/LblNotice label=\"Notice: Donate today!\"", screen);
        // Handed over: the player is a member, the leader's buttons are gone and the own row can leave.
        string handed = screen.Substring(screen.IndexOf("> show UIRoot/City/Family/TabView1\n"));
        Assert.Contains("TabView1/Info/LblLeader label=\"Leader: Ma Dai\"", handed);
        Assert.Contains("FamilyMemberItemRenderer1/Name label=\"Zhao Yun\"", handed);
        Assert.Contains("FamilyMemberItemRenderer1/Post label=\"Member\"", handed);
        Assert.DoesNotContain("TabView1/BtnSet", handed);
        // Left: back to the families list only.
        string left = screen.Substring(screen.LastIndexOf("> show"));
        Assert.Contains("TabView0/ScrollView/List/FamilyItemRenderer0", left);
        Assert.DoesNotContain("TabItemRender1", left);
        foreach (string request in new[] { "12,15 {type: 0, member_id: 10011}", "12,15 {type: 1, member_id: 10011}", "12,6 {apply_id: 10021, is_batch: 0}",
            "12,9 {apply_id: 0, is_batch: 1}", "12,12 {setid: 2, setlv: 31}", "12,3 {desc: Lords of Lv.31 and up.}", "12,4 {inner_desc: Donate today!}",
            "12,16 {member_id: 10013}", "12,8 {}" })
        {
            Assert.Contains(request, received);
        }
        // Of the three Btn_Elder clicks, the one after FamilyMemberItemRenderer3 must send no
        // "12,15 {type: 1, member_id: 10013}".
        Assert.DoesNotContain("12,15 {type: 1, member_id: 10013}", received);
    }

    [Fact]
    public void J54_DonateToFamilyTechnology()
    {
        string received;
        string screen = Play(out received, true, "click TabItemRender2", "show UIRoot/City/Family/TabView2/Info",
            "click FamilyTechItemRenderer3", "show UIRoot/City/Family/TabView2/Info/LblExp", "click BtnDonate", "show UIRoot/LabelAlert", "click FamilyTechItemRenderer2", "click BtnDonate", "show UIRoot/LabelAlert",
            "click FamilyTechItemRenderer1", "click BtnDonate", "show UIRoot/FamilyTechPopup(Clone)/Middle",
            "click Btn_add", "click Btn_add", "click Btn_add", "click FamilyTechPopup(Clone)/Btn_OK", "show UIRoot");
        Assert.Contains("TabView2/Info/LblName label=\"Development Centre\"", screen);
        Assert.Contains("TabView2/Info/LblExp label=\"Progress 300/1000\"", screen);
        Assert.Contains("TabView2/Info/LblExp label=\"Progress 0/50\"", screen);
        Assert.Contains("label=\"Opens at family Lv.3\"", screen);
        Assert.Contains("label=\"A tech can't pass the family level\"", screen);
        // Drill Ground Lv.1 needs 100, has 40: at most 60 of today's 180.
        Assert.Contains("Middle/Lbl_todayMaxNum label=\"60/180\"", screen);
        // Cut at the final "show UIRoot", after the popup's Btn_OK.
        string after = screen.Substring(screen.LastIndexOf("> show"));
        // This value follows the comment above: Drill Ground held 40, and three Btn_add clicks
        // sent devote_num 3, giving 43/100.
        Assert.Contains("TabView2/Info/LblExp label=\"Progress 43/100\"", after);
        Assert.Contains("TabView2/Info/LblToday label=\"Donated today 23/200\"", after);
        Assert.Contains("label=\"Thank you for your donation\"", after);
        Assert.DoesNotContain("FamilyTechPopup(Clone)", after);
        Assert.Contains("12,20 {tid: 19000102, devote_num: 3}", received);
        // received is split into lines, and exactly one line may start with "12,20 ". The earlier
        // BtnDonate clicks that showed alerts must not have sent a donation.
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("12,20 ")));
    }

    [Fact]
    public void J55_FamilyStoreAndHistory()
    {
        string received;
        // A failed buy, then a buy after two Btn_add clicks.
        string screen = Play(out received, true, "click BtnHistory", "show UIRoot/FamilyHistoryPopup(Clone)", "click FamilyHistoryPopup(Clone)/Btn_close",
            "click BtnStore", "click FamilyStoreItemRenderer0", "click FamilyStoreBuyPopup(Clone)/Btn_OK", "show UIRoot/LabelAlert", "click FamilyStoreBuyPopup(Clone)/Btn_cancel",
            "click FamilyStoreItemRenderer2", "click FamilyStoreBuyPopup(Clone)/Btn_add", "click FamilyStoreBuyPopup(Clone)/Btn_add",
            "show UIRoot/FamilyStoreBuyPopup(Clone)", "click FamilyStoreBuyPopup(Clone)/Btn_OK", "show UIRoot");
        Assert.Contains("FamilyHistoryItemRenderer2/Label label=\"[e7c72f]Huang Zhong[-] donated to [e7c72f]Drill Ground[-]: [e7c72f]40[-] points\"", screen);
        // History row 5 is expected with an empty Time label.
        Assert.Contains("FamilyHistoryItemRenderer5/Time label=\"\"", screen);
        // The player bought both swords allowed already.
        Assert.Contains("label=\"No more of this can be bought\"", screen);
        Assert.Contains("FamilyStoreBuyPopup(Clone)/LblTotal label=\"Cost 90 of 640 contribution\"", screen);
        string after = screen.Substring(screen.LastIndexOf("> show"));
        Assert.Contains("FamilyStorePopup(Clone)/LblContribute label=\"Contribution: 540\"", after);
        Assert.Contains("label=\"Bought\"", after);
        Assert.DoesNotContain("FamilyStoreBuyPopup(Clone)", after);
        Assert.Contains("12,21 {}", received);
        Assert.Contains("12,22 {}", received);
        // Two Btn_add clicks on FamilyStoreItemRenderer2's popup lead to num: 3 in the request.
        Assert.Contains("12,23 {item_id: 15000001, num: 3}", received);
        // The first buy attempt, which showed the "No more" alert and was cancelled, must not have
        // sent item 12000001.
        Assert.DoesNotContain("item_id: 12000001", received);
    }
}
