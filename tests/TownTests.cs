/*
 * Checks that town windows replace one another over the map and that closing the last one shows
 * the buildings again.
 */
using Xunit;

/// <summary>The town: screens open over the map.</summary>
public class TownTests
{
    [Fact]
    public void WindowsReplaceEachOtherOverTheMap()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // A second window closes the first; closing it leaves the map.
            string screen = run.PlayAtHome("click Navigations/Bag", "show UIRoot/City/Bag/Window",
                "click Navigations/Task", "show UIRoot/City", "click Task/Window/Canvas/btnClose", "show UIRoot/City");
            // shows[0] is the output before the first show, so shows[1] to shows[3] are the Bag,
            // Task and closed-window shows in order.
            string[] shows = screen.Split("> show");
            Assert.Contains("UIRoot/City/Bag/Window/Canvas/btnClose", shows[1]);
            Assert.DoesNotContain("UIRoot/City/Bag/", shows[2]);
            Assert.Contains("UIRoot/City/Task/Window/Canvas/Title/Label label=\"Tasks\"", shows[2]);
            Assert.DoesNotContain("UIRoot/City/Task/", shows[3]);
            Assert.Contains("UIRoot/City/Home/BuildScalePanel/BuildTransform/Town/Info/lbName", shows[3]);
        }
    }
}
