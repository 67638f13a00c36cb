using Xunit;

/// <summary>The start: Index on the engine stand-in opens the Load screen and checks the game's versions.</summary>
public class StartTests
{
    [Fact]
    public void IndexOpensLoadAndChecksVersions()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("show", "click No/Such/Thing");
            Assert.Contains("UIRoot/Load/lbDot", screen);
            Assert.Contains("no such object: No/Such/Thing", screen);
        }
    }
}
