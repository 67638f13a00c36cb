/*
 * Checks the framework pieces the jobs rest on: observer registration on Model, the repeat limit
 * of UpdateManager timers, and a UIListContent that keeps its item renderers matched to a changing
 * ListCollection.
 */
using System.Collections.Generic;
using System.Linq;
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
        // The once observer fires only for the first notify. After always is removed, the third
        // notify reaches no one.
        Assert.Equal(new[] { "always 1", "once 1", "always 2" }, seen);
        // False here also shows the once observer was dropped after it fired.
        Assert.False(model.HasObserver("Ev"));
    }

    [Fact]
    public void TimerStopsAfterItsRepeatCount()
    {
        UpdateManager manager = UpdateManager.GetInstance();
        int ticks = 0;
        manager.AddTimerHandler(() => ticks++, 0.5f, 3);
        // Twenty steps of 0.25 s cover 5 seconds, enough for ten ticks at a 0.5 s interval, so the
        // count of 3 comes from the repeat limit.
        for (int i = 0; i < 20; i++) manager.Update(0.25f);
        Assert.Equal(3, ticks);
    }
}

/// <summary>A list control keeps one renderer per item of its data provider.</summary>
public class ListTests
{
    [Fact]
    public void ListFollowsItsDataProvider()
    {
        UnityEngine.GameObject prefab = new UnityEngine.GameObject("Row");
        prefab.AddComponent<UIItemRenderer>();
        UnityEngine.GameObject list = new UnityEngine.GameObject("List");
        UIListContent content = list.AddComponent<UIListContent>();
        string clicked = null;
        content.ItemRenderer = prefab;
        content.eventHandler = (type, data) => clicked = type + " " + data;
        ListCollection items = new ListCollection();
        items.Add("a");
        items.Add("b");
        content.DataProvider = items;
        // Items added and removed after DataProvider was set still reach the rows, giving b then
        // c.
        items.Add("c");
        items.Remove("a");

        UIItemRenderer[] rows = list.GetComponentsInChildren<UIItemRenderer>();
        Assert.Equal(new object[] { "b", "c" }, rows.Select(r => r.Data).ToArray());
        // Calling a row's handler reaches the list's eventHandler with the type and that row's
        // data.
        rows[1].eventHandler("Select", rows[1].Data);
        Assert.Equal("Select c", clicked);
        items.Clear();
        // Clearing the collection removes every renderer from the list.
        Assert.Empty(list.GetComponentsInChildren<UIItemRenderer>());
    }
}
