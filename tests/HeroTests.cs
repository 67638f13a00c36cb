using System;
using System.Linq;
using Xunit;

/// <summary>
/// The heroes window (nav "Generals", J13–J19): gear, formation, training, skills, talents, medicaments, runes.
/// Each test signs in, opens the window from the town's navigation and does the job's steps in one run.
/// </summary>
public class HeroTests
{
    /// <summary>Sign in (debug account window), enter, open the heroes window from the town.</summary>
    static string[] OpenGenerals(params string[] commands) => new[]
    {
        "click btnConfirm", "click btnFastStart", "click EnterButton",
        "type Login/Form/Username/Input zhaoyun", "type Login/Form/Password/Input secret", "click Login/Login",
        "click EnterButton", "wait 2", "click Navigations/Generals",
    }.Concat(commands).ToArray();

    /// <summary>The requests received, one a line, from the first one of the heroes window on.</summary>
    static string Sent(GameRun run) => run.Received;

    /// <summary>What the show at index n (0-based) printed.</summary>
    static string Shown(string screen, int n) =>
        screen.Split("> show").Skip(n + 1).First().Split("\n> ").First();

    [Fact]
    public void J13_PutGearOnAndOffEquipAllAndDismiss()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = run.Play(OpenGenerals(
                "show UIRoot/City/Generals/TabView0/HeroInfo",
                "click GeneralHeadItemRenderer0",                        // the selected head again: details
                "click Place2", "click GeneralsItemRow0/BtnEquipment", "click Grid/right/BtnEquipment",
                "show UIRoot/GeneralsHeroView",
                "click Place1",                                          // worn: take it off
                "click Place1", "click GeneralsItemRow1/BtnEquipment", "click Grid/right/BtnEquipment",
                "show UIRoot/LabelAlert", "click Grid/right/close",      // Dragon Blade needs level 20
                "click BtnAuto", "show UIRoot/GeneralsHeroView",
                "click BtnFire", "show UIRoot/LabelAlert",               // in the lineup: refused
                "click GeneralsHeroView(Clone)/btnClose", "click GeneralHeadItemRenderer2", "click GeneralHeadItemRenderer2",
                "click BtnFire", "click btnYes", "show UIRoot/City/Generals/TabView0"));

            Assert.Contains("HeroInfo/LblName label=\"Zhang Fei\"", Shown(screen, 0));
            Assert.Contains("HeroInfo/LblEquip label=\"Iron Sword\"", Shown(screen, 0));
            Assert.Contains("Place1/Label label=\"Iron Sword\"", Shown(screen, 1));
            Assert.Contains("Place2/Label label=\"Leather Armor\"", Shown(screen, 1));
            Assert.Contains("label=\"The hero's level is too low for this gear.\"", Shown(screen, 2));
            Assert.Contains("Place3/Label label=\"Bronze Helmet\"", Shown(screen, 3));
            Assert.Contains("Place1/Label label=\"(empty)\"", Shown(screen, 3));
            Assert.Contains("label=\"A hero in the lineup or a counsellor cannot be dismissed.\"", Shown(screen, 4));
            Assert.DoesNotContain("Xu Shu", Shown(screen, 5));
            string sent = Sent(run);
            Assert.Contains("5,16 {tid: 9002, hero_id: 11000001, place: 2}", sent);
            Assert.Contains("5,17 {tid: 9001}", sent);
            Assert.DoesNotContain("5,16 {tid: 9007", sent);
            Assert.Contains("5,18 {hero_id: 11000001}", sent);
            Assert.DoesNotContain("2,32 {hero_id: 11000001}", sent);
            Assert.Contains("2,32 {hero_id: 11000003}", sent);
        }
    }
}
