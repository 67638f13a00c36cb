using System;
using System.IO;
using Xunit;

/// <summary>The start path, second part: after login the game loads the player's data and opens the town.</summary>
public class TownTests
{
    [Fact]
    public void NewPlayerLogsInAndReachesHome()
    {
        // The player's own reply: its name and resources must be what the town shows.
        string replies = Path.Combine(Path.GetTempPath(), "town-replies-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(replies);
        File.WriteAllText(Path.Combine(replies, "1_2.json"), @"{ ""type"": ""EnterValue"", ""data"": {
            ""actionResult"": { ""status"": 1, ""result"": 1, ""msg"": """" },
            ""playerVO"": { ""id"": 10001, ""nickname"": ""Lady Sun"", ""level"": 12, ""step_point"": 22, ""exp"": 10, ""max_exp"": 100,
                ""gold"": 321, ""silver"": 45678, ""forage"": 23456, ""army_num"": 3456, ""orders"": 12, ""orders_max"": 60, ""vip_lv"": 2 } } }");
        try
        {
            using (GameRun run = new GameRun(replies) { Debug = true })
            {
                // A new player signs in and enters; the clouds part over the town in game time.
                string screen = run.Play(LoginTests.Then("click EnterButton", "wait 3", "show UIRoot/City"));

                Assert.Contains("City/AnchorTopLetf/UserInfoControl/Name label=\"Lady Sun\"", screen);
                Assert.Contains("City/AnchorTopLetf/UserInfoControl/Gem/Label label=\"321\"", screen);
                Assert.Contains("City/AnchorTopRight/InfoGrid/Gold/Label label=\"45678\"", screen);
                Assert.Contains("City/AnchorTopRight/InfoGrid/Forage/Label label=\"23456\"", screen);
                Assert.Contains("City/AnchorTopRight/InfoGrid/Army/Label label=\"3456\"", screen);
                // The buildings of XmlBuild, with the levels of the server's (Build, GetBuildInfo) reply.
                Assert.Contains("City/Home/BuildScalePanel/BuildTransform/Town/Info/lbName label=\"Town Hall\"", screen);
                Assert.Contains("City/Home/BuildScalePanel/BuildTransform/Town/Info/lbLevel label=\"3\"", screen);
                Assert.Contains("City/Home/BuildScalePanel/BuildTransform/Farm/Info/lbLevel label=\"2\"", screen);
                Assert.Contains("City/Home/BuildScalePanel/BuildTransform/Smithy/Sprite sprite=smithy_1", screen);
                Assert.DoesNotContain("UIRoot/Load", screen);
                // The second pass of the loader asked for everything the town needs.
                foreach (string request in new[] { "2,1 ", "5,1 ", "3,1 ", "1,5 ", "26,25 ", "6,1 " })
                {
                    Assert.Contains("\n" + request, "\n" + run.Received);
                }
            }
        }
        finally
        {
            Directory.Delete(replies, true);
        }
    }

    [Fact]
    public void WindowsReplaceEachOtherOverTheMap()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // A second window closes the first; closing it leaves the map.
            string screen = run.Play(LoginTests.Then("click EnterButton", "wait 3", "click Navigations/Bag", "show UIRoot/City/Bag/Window",
                "click Navigations/Task", "show UIRoot/City", "click Task/Window/Canvas/btnClose", "show UIRoot/City"));
            string[] shows = screen.Split("> show");
            Assert.Contains("UIRoot/City/Bag/Window/Canvas/btnClose", shows[1]);
            Assert.DoesNotContain("UIRoot/City/Bag/", shows[2]);
            Assert.Contains("UIRoot/City/Task/Window/Canvas/Title/Label label=\"Tasks\"", shows[2]);
            Assert.DoesNotContain("UIRoot/City/Task/", shows[3]);
            Assert.Contains("UIRoot/City/Home/BuildScalePanel/BuildTransform/Town/Info/lbName", shows[3]);
        }
    }
}
