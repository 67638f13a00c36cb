using System.Collections.Generic;
using Xunit;

/// <summary>The rules of the game's own framework that every job rests on.</summary>
public class FrameworkTests
{
    [Fact]
    public void ObserversAddOnceAndRemove()
    {
        Model model = new Model();
        List<string> seen = new List<string>();
        NotificationObserver always = data => seen.Add("always " + data);
        NotificationObserver once = data => seen.Add("once " + data);
        model.AddObserver("Ev", always);
        model.AddOnceObserver("Ev", once);
        model.NotifyAnObserver("Ev", 1);
        model.NotifyAnObserver("Ev", 2);
        model.RemoveObserver("Ev", always);
        model.NotifyAnObserver("Ev", 3);
        Assert.Equal(new[] { "always 1", "once 1", "always 2" }, seen);
        Assert.False(model.HasObserver("Ev"));
    }

    [Fact]
    public void TimerStopsAfterItsRepeatCount()
    {
        UpdateManager manager = UpdateManager.GetInstance();
        int ticks = 0;
        manager.AddTimerHandler(() => ticks++, 0.5f, 3);
        for (int i = 0; i < 20; i++) manager.Update(0.25f);
        Assert.Equal(3, ticks);
    }
}
