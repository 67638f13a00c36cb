/*
 * Runs scripted sessions that begin at Home after sign-in, made of "show" and "click" command
 * strings, through GameRun. Each test checks two outputs: the printed screen text and the log of
 * requests the server received. Play returns both outputs, and its overload swaps in whole reply
 * files by name before the run. Shown cuts the screen text at each "> show" marker, so an
 * assertion reads only what one show printed, counted in script order. Requests appear as lines
 * "module,action {fields}", and a leading "\n" in an expected request pins it to the start of a
 * line.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Tasks, achievements, the seven-day event and the activities (J62–J67), each reached from the town's
/// navigation (Task, More → Achievement, Events → SevenDay / Activity) by a new player signed in on Web.
/// </summary>
public class ProgressTests
{
    /// <summary>Runs the commands after sign-in (at Home); gives the output and what the server received.</summary>
    static string Play(out string received, params string[] commands) => Play(new (string, string)[0], out received, commands);

    /// <summary>The same with reply files that override the stand-in's own.</summary>
    static string Play((string name, string json)[] replies, out string received, params string[] commands)
    {
        // The run is disposed at the end of the block, so Received is copied out and the screen is
        // returned from inside it.
        using (GameRun run = new GameRun(replies) { Debug = true })
        {
            // GameRun.AtHome puts the sign-in steps in front of the test's commands, so the first
            // command acts on the Home screen.
            string screen = run.Play(GameRun.AtHome(commands));
            received = run.Received;
            return screen;
        }
    }

    /// <summary>What the show at index n (0-based) printed.</summary>
    static string Shown(string screen, int n)
    {
        // Piece 0 of the split is whatever came before the first show, so the show at index n is
        // piece n + 1. For example, "x> show A\n1\n> click B\n2> show C" splits into "x", "
        // A\n1\n> click B\n2" and " C", and n = 0 picks the middle piece. An n past the last show
        // throws, which fails the test.
        string part = screen.Split("> show")[n + 1];
        // "\n> " marks where the next command's echo begins, so the text after it belongs to later
        // commands and is cut off.
        int end = part.IndexOf("\n> ");
        // The last show has no later command, so its whole piece is kept. Otherwise the cut keeps
        // the newline before the next "> " (end + 1), so " A\n1\n> click B..." becomes " A\n1\n".
        return end < 0 ? part : part.Substring(0, end + 1);
    }

    /// <summary>
    /// Order matters. The first Go is a Claim and opens the reward popup. After confirming, the
    /// list has shifted, so TaskItemRenderer2 and TaskItemRenderer1 are clicked on the list as it
    /// stands then.
    /// </summary>
    [Fact]
    public void J62_TasksClaimJumpAndLockedTarget()
    {
        // Common path prefix of every task row. Rows are addressed as TaskItemRenderer0, 1, 2 and
        // so on, in list order.
        const string Rows = "UIRoot/City/Task/ScrollView/ListContent/";
        string screen = Play(out string received, "show UIRoot/City/AnchorBottomRight/Navigations/Task", "click Navigations/Task",
            "show UIRoot/City/Task", "click TaskItemRenderer0/Go", "show UIRoot/TaskRewardPopup", "click btnConfirm",
            "show UIRoot/City/Task/ScrollView", "click TaskItemRenderer2/Go", "show UIRoot/LabelAlert", "click TaskItemRenderer1/Go", "show UIRoot/City");
        // Before any claim, the Task button carries the small badge that is cloned onto it.
        Assert.Contains("Navigations/Task/FlagSmall(Clone)", Shown(screen, 0));
        // The task list as printed by the second show, before anything is claimed.
        string list = Shown(screen, 1);
        Assert.Contains(Rows + "TaskItemRenderer0/showDesc/name label=\"Raise the Town Hall\"", list);
        Assert.Contains(Rows + "TaskItemRenderer0/Go/Label label=\"Claim\"", list);
        Assert.Contains(Rows + "TaskItemRenderer0/showDesc/rewardNum/LabelSprite(Clone) sprite=item_15000002", list);
        Assert.Contains(Rows + "TaskItemRenderer2/showDesc/name label=\"Train your generals\"", list);
        Assert.Contains(Rows + "TaskItemRenderer2/jindu label=\"1/3\"", list);
        Assert.Contains(Rows + "TaskItemRenderer3/Go/Label label=\"Go\"", list);
        // The claim request for the first row, sent as module 11, action 2.
        Assert.Contains("\n11,2 {id: 1, task_id: 1}", received);
        Assert.Contains("TaskRewardPopup(Clone)/Title label=\"Task complete: Raise the Town Hall\"", Shown(screen, 2));
        Assert.Contains("TaskRewardItemRenderer1/Sprite sprite=item_15000002", Shown(screen, 2));
        // After the claim, row 0 holds a different task, so the claimed one has left the list.
        Assert.Contains(Rows + "TaskItemRenderer0/showDesc/name label=\"Recruit a general\"", Shown(screen, 3));
        // The campaign needs lord level 99: the game's message, and the window stays.
        Assert.Contains("LabelAlert(Clone)/label label=\"Campaign Opens at lord level 99\"", Shown(screen, 4));
        Assert.Contains("UIRoot/City/Generals/Window/Canvas/Title/Label", Shown(screen, 5));
        Assert.DoesNotContain("UIRoot/City/Task/", Shown(screen, 5));
        // The claimed task was the only one done: its badge goes.
        Assert.DoesNotContain("Navigations/Task/FlagSmall", Shown(screen, 5));
    }

    /// <summary>
    /// The claim reply is built from 11_2.json: trailing whitespace and closing braces are trimmed,
    /// a top-level "pushes" array with three pushes is appended, and one brace closes it again.
    /// Opening and closing the activity and achievement windows first clears those badges, so that
    /// the badges seen later can only have come from the claim's pushes.
    /// </summary>
    [Fact]
    public void J62_J63_J65_PushesSetTheBadges()
    {
        // Claiming a task finishes the next one (push "task" = 2), reaches an achievement (100/116)
        // and opens an activity (100/119).
        string claim = GameRun.Reply("11_2.json").TrimEnd().TrimEnd('}')
            + @", ""pushes"": [ { ""module"": 100, ""action"": 101, ""type"": ""ResultPushResourceValue"", ""data"": { ""listvo"": [ { ""type"": ""task"", ""value"": 2 } ] } },
                { ""module"": 100, ""action"": 116, ""type"": ""ActionResult"", ""data"": { ""status"": 1, ""result"": 1 } },
                { ""module"": 100, ""action"": 119, ""type"": ""ActivityPushTypeValue"", ""data"": { ""type"": ""activity"", ""userid"": 10001 } } ] }";
        // Opening the achievements and the activities clears their badges.
        string screen = Play(new[] { ("11_2.json", claim) }, out string received, "click Events/Activity", "click background/btnClose",
            "click Navigations/More", "click MoreMenu/Achievement", "click Achievement/Window/Canvas/btnClose", "click Navigations/More",
            "show UIRoot/City/Anchor", "click Navigations/Task", "click TaskItemRenderer0/Go", "click btnConfirm",
            "click Task/Window/Canvas/btnClose", "click Navigations/More", "show UIRoot/City");
        // The first show comes after both windows were opened and closed: the More menu still
        // lists Achievement, but neither it nor the Activity button has a badge.
        Assert.Contains("MoreMenu/Achievement/Label", Shown(screen, 0));
        Assert.DoesNotContain("MoreMenu/Achievement/FlagSmall", Shown(screen, 0));
        Assert.DoesNotContain("Events/Activity/FlagSmall", Shown(screen, 0));
        // The claim went out, and the edited reply with its pushes is the one that came back.
        Assert.Contains("\n11,2 {id: 1, task_id: 1}", received);
        // After the claim, each of the three pushes has put a badge back on the Task button, the
        // More menu's Achievement entry and the Activity button.
        Assert.Contains("Navigations/Task/FlagSmall(Clone)", Shown(screen, 1));
        Assert.Contains("MoreMenu/Achievement/FlagSmall(Clone)", Shown(screen, 1));
        Assert.Contains("Events/Activity/FlagSmall(Clone)", Shown(screen, 1));
    }

    /// <summary>
    /// Row 1 (0/10) is clicked before row 0's Receive button. Clicking it gives only the "Not
    /// completed yet" message and sends no claim for aid 2.
    /// </summary>
    [Fact]
    public void J63_AchievementsClaimAndNotYetDone()
    {
        // Common path prefix of the achievement rows.
        const string Rows = "UIRoot/City/Achievement/AchievementView/ScrollView/ListContent/";
        string screen = Play(out string received, "click Navigations/More", "click MoreMenu/Achievement", "show UIRoot/City/Achievement",
            "click AchievementItemRender1", "click AchievementItemRender0/BtnReceive", "show UIRoot/City/Achievement", "show UIRoot/LabelAlert");
        // The list as first printed, with row 0 claimable and row 1 at 0/10.
        string list = Shown(screen, 0);
        Assert.Contains(Rows + "AchievementItemRender0/LblName label=\"First Steps\"", list);
        Assert.Contains(Rows + "AchievementItemRender0/BtnReceive/Lbl label=\"Claim\"", list);
        Assert.Contains(Rows + "AchievementItemRender0/Reward1/Lbl label=\"x3\"", list);
        Assert.Contains(Rows + "AchievementItemRender1/ProgressBar/Lbl label=\"0/10\"", list);
        // The claim request for achievement 1, sent as module 31, action 2.
        Assert.Contains("\n31,2 {user_id: 10001, aid: 1}", received);
        Assert.DoesNotContain("aid: 2", received);
        // After the claim, row 0 shows Completed and its third star uses the Star41 sprite.
        Assert.Contains(Rows + "AchievementItemRender0/LblComplete label=\"Completed\"", Shown(screen, 1));
        Assert.Contains(Rows + "AchievementItemRender0/Panel/Star3 sprite=Star41", Shown(screen, 1));
        // The LabelAlert show prints every message still up, so both the refusal for row 1 and the
        // claim confirmation are found in it.
        Assert.Contains("label=\"Not completed yet\"", Shown(screen, 2));
        Assert.Contains("label=\"Achievement reward claimed\"", Shown(screen, 2));
    }

    /// <summary>
    /// The script claims on day 1 and checks the reward popup. It then clicks day 3 (locked), moves
    /// to day 2 and claims there. Last, it returns to day 1, switches to page 2 and presses the
    /// campaign task's Go.
    /// </summary>
    [Fact]
    public void J64_SevenDayBrowseClaimAndLockedDay()
    {
        // Common path prefix of the reward task rows in the right-hand list.
        const string Tasks = "UIRoot/City/SevenDay/rewardView/listContent/";
        string screen = Play(out string received, "click Events/SevenDay", "show UIRoot/City/SevenDay",
            "click SevenDayRewardItemRender0/button", "show UIRoot/RewardPopup", "show UIRoot/City/SevenDay/rewardView",
            "click dayButton/listContent/SevenDayDayItemRender2", "click dayButton/listContent/SevenDayDayItemRender1", "click SevenDayRewardItemRender0/button",
            "show UIRoot/City/SevenDay/rewardView",
            "click SevenDayDayItemRender0", "click pageButton/listContent/SevenDayItemRender1", "click SevenDayRewardItemRender0/button", "show UIRoot/LabelAlert");
        // The first print shows page 1 of day 1: the page tabs, the day buttons and the task rows.
        string first = Shown(screen, 0);
        Assert.Contains("SevenDay/pageButton/listContent/SevenDayItemRender0/label label=\"Welcome\"", first);
        Assert.Contains("SevenDay/dayButton/listContent/SevenDayDayItemRender1/label label=\"Day 2\"", first);
        Assert.Contains(Tasks + "SevenDayRewardItemRender0/lbTitle label=\"Log in on day 1\"", first);
        Assert.Contains(Tasks + "SevenDayRewardItemRender0/button/label label=\"Claim\"", first);
        Assert.Contains(Tasks + "SevenDayRewardItemRender1/button/label label=\"Go\"", first);
        // The claim names the day, the page and the task id, as module 29, action 2.
        Assert.Contains("\n29,2 {day: 1, task_page: 1, id: 2}", received);
        Assert.Contains("RewardPopup(Clone)/Background/Label label=\"Rewards\"", Shown(screen, 1));
        Assert.Contains("Icon sprite=item_15000003", Shown(screen, 1));
        // After the claim, the same row's button reads Claimed.
        Assert.Contains(Tasks + "SevenDayRewardItemRender0/button/label label=\"Claimed\"", Shown(screen, 2));
        // Day 3 is not reached yet: its button is locked and nothing is asked.
        Assert.DoesNotContain("day: 3", received);
        // Switching to day 2 asks for that day's page 1 as module 29, action 1.
        Assert.Contains("\n29,1 {day: 2, task_page: 1}", received);
        Assert.Contains(Tasks + "SevenDayRewardItemRender0/lbTitle label=\"Log in on day 2\"", Shown(screen, 3));
        // Day 2's claim is taken like day 1's.
        Assert.Contains(Tasks + "SevenDayRewardItemRender0/button/label label=\"Claimed\"", Shown(screen, 3));
        // Day 1, page 2: the campaign task's Go needs lord level 99.
        Assert.Contains("\n29,1 {day: 1, task_page: 2}", received);
        // The page-2 Go on day 1 is refused with the same lord-level message that J62 checks.
        Assert.Contains("label=\"Campaign Opens at lord level 99\"", Shown(screen, 4));

        // A day that the red-point list leaves out is claimed all the same.
        string unlisted = Play(new[] { ("29_3.json", GameRun.Reply("29_3.json", ", { \"day\": 2, \"red\": [ 1 ] }", "")) }, out received,
            "click Events/SevenDay", "click dayButton/listContent/SevenDayDayItemRender1", "click SevenDayRewardItemRender0/button", "show UIRoot/City/SevenDay/rewardView");
        // The edit replaces the text ", { \"day\": 2, \"red\": [ 1 ] }" in 29_3.json with nothing,
        // so day 2 has no red-point entry. The claim for task 4 on day 2 is still sent and still
        // marked Claimed.
        Assert.Contains("\n29,2 {day: 2, task_page: 1, id: 4}", received);
        Assert.Contains(Tasks + "SevenDayRewardItemRender0/button/label label=\"Claimed\"", Shown(unlisted, 0));
    }

    /// <summary>
    /// Common path prefix of the activity tab buttons, ActivityTabItemRender0 and onward, shared by
    /// J65 to J67.
    /// </summary>
    const string Tabs = "UIRoot/City/Activity/ScrollView/ListContent/";
    /// <summary>
    /// A tab number is appended to this, so Tab + "3" gives "UIRoot/City/Activity/TabView3".
    /// </summary>
    const string Tab = "UIRoot/City/Activity/TabView";

    /// <summary>
    /// Walks tabs 0 to 3 in order: daily sign-in, the level pack, the meal (Eat is pressed twice)
    /// and the month card. The alerts and the Orders counter are printed last.
    /// </summary>
    [Fact]
    public void J65_SignInLevelPackMealAndMonthCard()
    {
        string screen = Play(out string received, "click Events/Activity", "show UIRoot/City/Activity",
            "click TabView0/ScrollView/ListContent/ActivityCommonItemRenderer1/btnGet", "show UIRoot/RewardPopup",
            "click ActivityTabItemRender1", "click TabView1/ScrollView/ListContent/ActivityCommonItemRenderer1/btnGet", "show " + Tab + "1",
            "click ActivityTabItemRender2", "click TabView2/btnEat", "click TabView2/btnEat",
            "click ActivityTabItemRender3", "click TabView3/btnGet", "show " + Tab + "3", "show UIRoot/LabelAlert",
            "show UIRoot/City/AnchorTopRight/InfoGrid/Orders");
        // The first print lists the tabs and tab 0's rows: day 1 is already Claimed and day 2 is
        // shown.
        string first = Shown(screen, 0);
        Assert.Contains(Tabs + "ActivityTabItemRender0/Title/Label label=\"Daily Sign-in\"", first);
        Assert.Contains(Tabs + "ActivityTabItemRender3/Title/Label label=\"Month Card\"", first);
        Assert.Contains(Tab + "0/ScrollView/ListContent/ActivityCommonItemRenderer0/btnGet/Label label=\"Claimed\"", first);
        Assert.Contains(Tab + "0/ScrollView/ListContent/ActivityCommonItemRenderer1/lbTitle label=\"Day 2\"", first);
        // Claiming day 2 of the sign-in sends module 26, action 2.
        Assert.Contains("\n26,2 {day: 2}", received);
        Assert.Contains("Icon sprite=item_15000003", Shown(screen, 1));
        // Tab 1's row 1 reads (12/10) and is claimed. Row 2's button is disabled, so only the
        // level-10 pack is asked for.
        Assert.Contains(Tab + "1/ScrollView/ListContent/ActivityCommonItemRenderer1/lbProgress label=\"(12/10)\"", Shown(screen, 2));
        Assert.Contains(Tab + "1/ScrollView/ListContent/ActivityCommonItemRenderer2/btnGet [button disabled]", Shown(screen, 2));
        Assert.Contains("\n26,22 {level: 10}", received);
        // The meal is eaten once: the second Eat gets the game's message, not a request.
        Assert.Single(received.Split('\n'), l => l.StartsWith("26,29 "));
        // The month-card tab shows its remaining days, and the claim goes out as module 28, action
        // 3 with no fields.
        Assert.Contains(Tab + "3/lbDays label=\"Month card: 20 days left\"", Shown(screen, 3));
        Assert.Contains("\n28,3 {}", received);
        // Both meal messages sit in the one LabelAlert print: the first Eat succeeds and the
        // second is refused.
        Assert.Contains("label=\"You ate well: +50 stamina\"", Shown(screen, 4));
        Assert.Contains("label=\"The kitchen is closed now\"", Shown(screen, 4));
        // The Orders counter in the top-right info grid reads 86/60 once the script has finished.
        Assert.Contains("Orders/Label label=\"86/60\"", Shown(screen, 5));
    }

    [Fact]
    public void J66_RechargeAndSpendingClaimsFirstRechargeUnpaid()
    {
        string screen = Play(out string received, "click Events/Activity",
            "click ActivityTabItemRender4", "click TabView4/ScrollView/ListContent/ActivityCommonItemRenderer1/btnGet", "show " + Tab + "4",
            "click ActivityTabItemRender5", "click TabView5/ScrollView/ListContent/ActivityCommonItemRenderer1/btnGet",
            "click ActivityTabItemRender6", "click TabView6/ScrollView/ListContent/ActivityCommonItemRenderer0/btnGet",
            "click TabView6/ScrollView/ListContent/ActivityCommonItemRenderer1/btnGet",
            "click ActivityTabItemRender7", "click TabView7/ScrollView/ListContent/ActivityCommonItemRenderer0/btnGet",
            "click ActivityTabItemRender8", "click TabView8/ScrollView/ListContent/ActivityCommonItemRenderer1/btnGet",
            "click ActivityTabItemRender9", "click TabView9/btnGet", "show UIRoot/LabelAlert", "click ActivityTabItemRender10", "show " + Tab + "10");
        // Tab 4's print: row 1 reads (600/500) and is claimed, and row 2's button is disabled.
        string pay = Shown(screen, 0);
        Assert.Contains(Tab + "4/ScrollView/ListContent/ActivityCommonItemRenderer1/lbTitle label=\"Top up 500 gems\"", pay);
        Assert.Contains(Tab + "4/ScrollView/ListContent/ActivityCommonItemRenderer1/lbProgress label=\"(600/500)\"", pay);
        Assert.Contains(Tab + "4/ScrollView/ListContent/ActivityCommonItemRenderer2/btnGet [button disabled]", pay);
        // The claims made on tabs 4 to 8, one request each, as listed.
        foreach (string request in new[] { "26,4 {gold: 500}", "26,6 {gold: 500}", "26,12 {type: 1}", "26,12 {nday: 2, type: 2}", "26,14 {nday: 3}", "26,16 {gold: 100}" })
        {
            // The "\n" prefix makes each expected request match only at the start of a line in the
            // log.
            Assert.Contains("\n" + request, received);
        }
        // No top-up yet (billing answers unpaid): the first-recharge gift is not asked for.
        Assert.Contains("\n26,17 {}", received);
        Assert.DoesNotContain("\n26,18", received);
        Assert.Contains("label=\"Top up once for the first-recharge gift\"", Shown(screen, 1));
        // Tab 10 only shows a description, and no request is asserted for it.
        Assert.Contains(Tab + "10/lbDesc label=\"Festival rewards arrive by mail.\"", Shown(screen, 2));
    }

    /// <summary>
    /// Tabs 11 to 16 in order: the well, the slot machine with its description popup, the bundles,
    /// the exchange, the seven-day login and the ranking.
    /// </summary>
    [Fact]
    public void J67_WellSlotBundlesExchangeSevenDayLoginAndRanking()
    {
        string screen = Play(out string received, "click Events/Activity",
            "click ActivityTabItemRender11", "click TabView11/btnWish", "show " + Tab + "11",
            "click ActivityTabItemRender12", "click Bets/btnSpin1", "click Bets/btnSpin0", "show " + Tab + "12", "click TabView12/btnDesc", "show UIRoot/SlotMachinePopup",
            "click btnCloce", "click ActivityTabItemRender13", "click ActivityBoundSaleItemRender1/Button", "show UIRoot/LabelAlert", "click ActivityBoundSaleItemRender0/Button",
            "click ActivityTabItemRender14", "click ActivitySpecialExchangeItemRender0/btnGet",
            "click ActivityTabItemRender15", "show " + Tab + "15", "click TabView15/btnGet", "show " + Tab + "15",
            "click ActivityTabItemRender16", "show " + Tab + "16");
        // After one wish, tab 11 shows one wish left and a notice that starts with "You got 150".
        // The wish was sent as module 26, action 8.
        Assert.Contains(Tab + "11/lbTimes label=\"Wishes left: 1\"", Shown(screen, 0));
        Assert.Contains(Tab + "11/lbNotice label=\"You got 150", Shown(screen, 0));
        Assert.Contains("\n26,8 {}", received);
        // The 5000-gem bet is more than the player has: the game's message, no spin for it.
        Assert.Contains("\n26,10 {id: 1}", received);
        Assert.DoesNotContain("26,10 {id: 2}", received);
        // The reels and the x100 result come from the spin that was answered.
        Assert.Contains(Tab + "12/Reels/ListContent/ActivitySlotMachineItemRender2/Num sprite=12030058", Shown(screen, 1));
        Assert.Contains(Tab + "12/lbResult label=\"x100\"", Shown(screen, 1));
        // The description popup lists payout rows, and row 1 reads 500%.
        Assert.Contains("SlotDescIItemView/ScrollView/ListContent/SlotDescItemRender1/lbRewardNum label=\"500%\"", Shown(screen, 2));
        // Bundle 1 (ActivityBoundSaleItemRender1) is refused for lack of gems and sends no id 2
        // request. Bundle 0 is bought with id 1.
        Assert.Contains("label=\"Not enough gems\"", Shown(screen, 3));
        Assert.Contains("\n26,20 {id: 1}", received);
        Assert.DoesNotContain("26,20 {id: 2}", received);
        // The exchange of item 0 is sent as module 26, action 24 with id 1.
        Assert.Contains("\n26,24 {id: 1}", received);
        // Before the claim, tab 15 marks day 2 with a Claim button. The claim sends day 2 and the
        // button then reads Claimed.
        Assert.Contains(Tab + "15/Days/ListContent/ActivitySevenItemRenderer1/Label label=\"Day 2\"", Shown(screen, 4));
        Assert.Contains(Tab + "15/btnGet/Label label=\"Claim\"", Shown(screen, 4));
        Assert.Contains("\n26,27 {day: 2}", received);
        Assert.Contains(Tab + "15/btnGet/Label label=\"Claimed\"", Shown(screen, 5));
        // Opening the ranking tab asks for active_id 60. The first row then shows "1st" and a
        // reward of x500.
        Assert.Contains("\n26,30 {active_id: 60}", received);
        Assert.Contains(Tab + "16/ScrollView/ListContent/ActivityRankingItemRenderer0/Lbl label=\"1st\"", Shown(screen, 6));
        Assert.Contains(Tab + "16/ScrollView/ListContent/ActivityRankingItemRenderer0/Reward1/Lbl label=\"x500\"", Shown(screen, 6));
    }
}
