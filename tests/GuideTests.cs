using Xunit;

/// <summary>
/// The new-player guide, settings and help (J68–J70), reached from the town as a player does.
/// </summary>
public class GuideTests
{
    [Fact]
    public void J68_NewPlayerFollowsTheGuideFromHome()
    {
        // A new player whose last saved checkpoint is 5 (the first battles): the guide resumes at the naming block.
        using (GameRun run = new GameRun(("1_2.json", GameRun.Reply("1_2.json", "\"step_point\": 22", "\"step_point\": 5"))) { Debug = true })
        {
            string screen = run.PlayAtHome("show UIRoot/City/Guide", "click Guide/Talker",
                "type ChangeNamePopup(Clone)/Input Zhao Yun", "click Buttons/Confirm", "show UIRoot/LabelAlert",
                "type ChangeNamePopup(Clone)/Input Liu Bei", "click Buttons/Confirm", "show UIRoot/City/Guide/Talker",
                "click Guide/Talker", "show UIRoot/City/Guide/Talker", "click Guide/Talker", "show UIRoot/City/Guide",
                "click Navigations/Task", "wait 1", "show UIRoot/City/Guide/Talker", "click Guide/Talker", "wait 1",
                "click TaskItemRenderer0/Go", "wait 1", "show UIRoot/City/Guide/Talker");
            Assert.Contains("Guide/Talker/girl/Name label=\"Xiao Qiao\"", screen);
            Assert.Contains("Guide/Talker/girl/Label label=\"My lord, what shall your people call you?\"", screen);
            // Keeping the old name is refused with the game's message, without a request.
            Assert.Contains("label=\"That is already your name\"", screen);
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("1,3 "));
            Assert.True(run.Got("1,3 {nickname: Liu Bei}"));
            // Named: the guide saves checkpoint 7 and talks on, a click a step.
            Assert.True(run.Got("1,4 {step_id: 7}"));
            Assert.Contains("Talker/girl/Label label=\"A fine name! Tasks give you rewards as you grow.\"", screen);
            Assert.Contains("Talker/girl/Label label=\"Open the tasks to see what is waiting.\"", screen);
            // Then the mask and the arrow point at the tasks button; the talker is gone.
            string mask = screen.Substring(screen.LastIndexOf("> show UIRoot/City/Guide\n"));
            mask = mask.Substring(0, mask.IndexOf("> click Navigations/Task"));
            Assert.Contains("UIRoot/City/Guide/Overlay/Top sprite=guide_black", mask);
            Assert.Contains("UIRoot/City/Guide/Arrow/Hand sprite=guide_hand", mask);
            Assert.DoesNotContain("Guide/Talker", mask);
            // The tasks open (the task window tells the guide): the guide asks for the finished task's reward,
            // the claim saves checkpoint 8 and the guide talks on about the town hall.
            Assert.Contains("Talker/girl/Label label=\"Claim the reward of a finished task.\"", screen);
            Assert.True(run.Got("11,2 {id: 1, task_id: 1}"));
            Assert.True(run.Got("1,4 {step_id: 8}"));
            Assert.Contains("Talker/girl/Label label=\"The town hall decides how far your town can grow.\"", screen);
        }
    }

    [Fact]
    public void J69_SettingsAreKeptPushesSentAndServerChanged()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            const string tab = "UIRoot/City/Setting/TabView";
            string first = run.PlayAtHome("click More", "click MoreMenu/Setting", "click togMusic", "click btnBBS", "click btnKefu",
                "click TabItemRender2", "click TabView2/ToggleView/listContent/1/Toggle", "click lbAllPush/Toggle", "show " + tab + "2",
                "click TabItemRender3", "click TabView3/ToggleView/listContent/0/Toggle", "show " + tab + "3",
                "click Setting/Window/Canvas/btnClose");
            Assert.Contains("OpenURL: https://forum.example.org/", first);
            Assert.Contains("OpenURL: https://support.example.org/", first);
            // The server's push settings (boss off) show; each change is sent, the master switch with its own id.
            Assert.Contains("listContent/2 label=\"World boss appears\"", first);
            Assert.Contains("TabView2/ToggleView/listContent/2/Toggle [off]", first);
            Assert.True(run.Got("1,6 {id: 2, val: 0, batch: 0}"));
            Assert.True(run.Got("1,6 {id: 1, val: 0, batch: 0}"));
            Assert.Contains("TabView3/ToggleView/listContent/0 label=\"Confirm gold for mines\"", first);
            Assert.Contains("TabView3/ToggleView/listContent/0/Toggle [off]", first);

            // Restarted (a release build: the last button changes server): the choices are kept.
            run.Debug = false;
            string second = run.Play("click EnterButton", "wait 3", "click More", "click MoreMenu/Setting", "show " + tab + "0",
                "click TabItemRender3", "show " + tab + "3", "click TabItemRender0", "click btnReport", "show UIRoot/Login/Bottom");
            Assert.Contains("TabView0/togMusic [off]", second);
            Assert.Contains("TabView0/togSound [on]", second);
            Assert.Contains("TabView3/ToggleView/listContent/0/Toggle [off]", second);
            Assert.Contains("TabView3/ToggleView/listContent/1/Toggle [on]", second);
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
