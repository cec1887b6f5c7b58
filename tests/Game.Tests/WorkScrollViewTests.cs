using System.Linq;
using com.bribevex.Context.Game.NewerRedCoin;
using UnityEngine;
using Xunit;

/// <summary>Job 24: the work list built from the work element prefab.</summary>
[Collection("Engine")]
public class WorkScrollViewTests
{
    [Fact]
    public void ShowsFiveRefreshedElementsAndHidesTheOldOnesOnRefresh()
    {
        Engine.Reset();
        Transform list = new GameObject("WorkList").transform;
        var view = new WorkScrollView(list, null);
        view.Refresh();
        WorkElement[] first = list.GetComponentsInChildren<WorkElement>(true);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, first.Select(e => e.IndexText.text));

        view.Refresh();
        Engine.Step();
        Assert.All(first, e => Assert.Equal("", e.IndexText.text));
        Assert.True(first.All(e => e == null));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, list.GetComponentsInChildren<WorkElement>(true).Select(e => e.IndexText.text));
    }
}
