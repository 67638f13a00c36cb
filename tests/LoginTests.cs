/*
 * Scripts a GameRun with clicks, typing, waits and shows, then checks the printed screen text and
 * the requests the run received. Last keeps only the output of the final show, and RequestIndex
 * positions are compared to check the order in which requests were sent. Each test owns one
 * GameRun in a using block, and later Play calls continue on that run, so the saved account,
 * chosen server and language carry from one Play to the next.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// The login part of the start (J1–J3): LoginController and its windows, LoginModel. The target is Web,
/// where a new player signs in through the account window, which opens only in a debug build.
/// </summary>
public class LoginTests
{
    /// <summary>What the last show printed.</summary>
    static string Last(string screen) => screen.Substring(screen.LastIndexOf("> show"));

    [Fact]
    public void J1_NewPlayerLogsInAndEnters()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = run.Play(GameRun.Then("show UIRoot/Login/Bottom", "click EnterButton", "show", "wait 3", "show UIRoot/City"));
            Assert.Contains("UIRoot/Login/Bottom/AccountButton/Label label=\"zhaoyun\"", screen);
            // Dropping the final show leaves the mid-load show last, so Last(loading) is the
            // screen printed right after Enter, with the Load tips and no login widgets.
            string loading = screen.Substring(0, screen.LastIndexOf("> show"));
            Assert.Contains("UIRoot/Load/lbTips label=\"Loading\"", Last(loading));
            Assert.DoesNotContain("UIRoot/Login/", Last(loading));
            // Each index is a position in the received requests, and the checks treat a negative
            // value as not received, so login must be present and come before create, which comes
            // before enter.
            int login = run.RequestIndex("99,1 {userName: zhaoyun, passWord: secret"), create = run.RequestIndex("1,1 {"), enter = run.RequestIndex("1,2 {");
            // Passing run.Received as the message prints every request when the order check fails.
            Assert.True(login >= 0 && login < create && create < enter, run.Received);
            // The second Load pass asks for the player's data, then the town opens with the (1,2) reply's lord.
            foreach (string request in new[] { "2,19 ", "2,1 ", "5,1 ", "3,1 ", "1,5 ", "26,25 ", "6,1 " })
            {
                // Each player-data request must come after the enter request, not merely appear
                // somewhere.
                Assert.True(run.RequestIndex(request) > enter, request);
            }
            string town = Last(screen);
            Assert.Contains("City/AnchorTopLetf/UserInfoControl/Name label=\"Zhao Yun\"", town);
            Assert.Contains("City/AnchorTopLetf/UserInfoControl/Gem/Label label=\"1280\"", town);
            Assert.Contains("City/AnchorTopRight/InfoGrid/Gold/Label label=\"58200\"", town);
            // The buildings of XmlBuild, with the levels of the (Build, GetBuildInfo) reply.
            Assert.Contains("City/Home/BuildScalePanel/BuildTransform/Town/Info/lbLevel label=\"3\"", town);
            Assert.Contains("City/Home/BuildScalePanel/BuildTransform/Farm/Info/lbLevel label=\"2\"", town);

            // A new account: registered, then signed in with it; the same name again is refused.
            string register = run.Play("click AccountButton", "click Login/Register", "type Register/Form/Username/Input liubei", "click Register/Register",
                "show UIRoot/Login/Bottom", "click AccountButton", "click Login/Register", "type Register/Form/Username/Input liubei", "click Register/Register", "show UIRoot/Alert");
            Assert.Contains("UIRoot/Login/Bottom/AccountButton/Label label=\"liubei\"", register);
            int registered = run.RequestIndex("HTTP POST /api/game_dev/register.php {username: liubei");
            // The new account signs in only after its register POST, and with the password 123456
            // rather than the first account's.
            Assert.True(registered >= 0 && run.RequestIndex("99,1 {userName: liubei, passWord: 123456") > registered, run.Received);
            // Last(register) is the Alert show printed after the second attempt with the same
            // name.
            Assert.Contains("UIRoot/Alert(Clone)/text label=\"The account name liubei is already taken.\"", Last(register));

            // On the next start the saved account signs in on Enter; a refused entry can be tried again (1,2 once more).
            run.Answer("1_2.json", "{ \"type\": \"EnterValue\", \"data\": { \"actionResult\": { \"status\": 1, \"result\": 0, \"msg\": \"Server full\" } } }");
            string refused = run.Play("click EnterButton", "show UIRoot/Alert", "click btnYes", "click EnterButton");
            Assert.Contains("UIRoot/Alert(Clone)/text label=\"Server full\"", refused);
            // Three (1,2) requests: the first entry, the refused one and the retry.
            Assert.Equal(3, run.Received.Split('\n').Count(l => l.StartsWith("1,2 {")));
        }
    }

    [Fact]
    public void J2_ChosenServerShowsAndIsRememberedOnTheNextStart()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // ChannelItemRenderer1 is the second list item, S2 Luoyang, so the button label
            // checked below reflects that choice.
            string first = run.Play(GameRun.Then("click ChannelButton", "show UIRoot/Login/ChannelWindow(Clone)/ScrollView",
                "click Layout/ChannelItemRenderer1", "show UIRoot/Login/Bottom", "click EnterButton"));
            Assert.Contains("ScrollView/Layout/ChannelItemRenderer0/label label=\"S1 Red Cliff\"", first);
            Assert.Contains("ScrollView/Layout/ChannelItemRenderer1/label label=\"S2 Luoyang\"", first);
            Assert.Contains("UIRoot/Login/Bottom/ChannelButton/Label label=\"S2 Luoyang\"", first);
            Assert.True(run.RequestIndex("1,2 {") >= 0, run.Received);

            // This second Play checks that the choice persisted, in both the button label and the
            // LastChannel list.
            string second = run.Play("show UIRoot/Login/Bottom", "click ChannelButton", "show UIRoot/Login/ChannelWindow(Clone)/LastChannel");
            Assert.Contains("UIRoot/Login/Bottom/ChannelButton/Label label=\"S2 Luoyang\"", second);
            Assert.Contains("LastChannel/Channel1/label label=\"S2 Luoyang\"", second);
        }
    }

    [Fact]
    public void J3_LanguageChoiceIsSavedAndTheGameReturnsToLogin()
    {
        // Debug stays off for the language choice and is turned on only before the town run.
        using (GameRun run = new GameRun())
        {
            // LanguageItemRender1 is the second list item, Français, and btnYes accepts the change
            // confirmation.
            string screen = run.Play("click btnConfirm", "click btnFastStart", "click btnLanguage", "show UIRoot/LanguagePopup",
                "click ListContent/LanguageItemRender1", "show UIRoot/Alert", "click btnYes", "show");
            Assert.Contains("ListContent/LanguageItemRender1/name label=\"Français\"", screen);
            Assert.Contains("UIRoot/Alert(Clone)/text label=\"Change the language?", screen);
            string back = Last(screen);
            Assert.Contains("UIRoot/Login/TopRightAnchor/btnLanguage/Label label=\"Français\"", back);
            Assert.DoesNotContain("LanguagePopup", back);

            // The login in French, and on the next start the town; the maintenance check of the new start is answered.
            Assert.Contains("UIRoot/Login/Bottom/AccountButton/Label label=\"Se connecter\"", back);
            // Only the output after the btnYes click is searched, so a log line from the first
            // start cannot satisfy the check.
            Assert.Contains("log: 维护返回:", screen.Substring(screen.IndexOf("> click btnYes")));

            run.Debug = true;
            string town = run.Play(GameRun.Then("show UIRoot/Login/TopRightAnchor", "click EnterButton", "wait 3", "show UIRoot/City/AnchorTopLetf"));
            Assert.Contains("btnLanguage/Label label=\"Français\"", town);
            // Niv.12 is the level label in French after the new start.
            Assert.Contains("UserInfoControl/Level label=\"Niv.12\"", town);
        }
    }

    [Fact]
    public void RefusedLoginShowsTheServersMessageAndStaysOnLogin()
    {
        // Status 1 with result 0 is the same refusal shape the entry retry uses, here given as the
        // login (99,1) reply.
        string refused = "{\"type\": \"LoginValue\", \"data\": {\"actionResult\": "
            + "{\"status\": 1, \"result\": 0, \"msg\": \"Wrong account or password.\"}, \"info\": {\"type\": \"error\"}}}";
        // The constructor takes (file, reply) pairs, so the refusal is in place before the first
        // login request.
        using (GameRun run = new GameRun(("99_1.json", refused)) { Debug = true })
        {
            string screen = Last(run.Play(GameRun.Then("show")));
            Assert.Contains("UIRoot/Alert(Clone)/text label=\"Wrong account or password.\"", screen);
            Assert.Contains("UIRoot/Login/Bottom/EnterButton", screen);
            // The login is sent, but no enter (1,2) request follows the refusal.
            Assert.True(run.RequestIndex("99,1 ") >= 0 && run.RequestIndex("1,2 ") < 0, run.Received);
        }
    }
}
