/*
 * Opens the withdrawal screen in a fresh scene that uses its own "work" data folder, and reads the
 * private workScrollView field by reflection. It checks that five work elements show indexes 1 to
 * 5. After Refresh and one engine step, the old elements are destroyed and a new set of five shows
 * 1 to 5 again.
 */
using System.Linq;
using System.Reflection;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.NewerRedCoin;
using UnityEngine;
using Xunit;

/// <summary>The withdrawal screen's work list, built from the work element prefab.</summary>
[Collection("Engine")]
public class WorkScrollViewTests
{
    [Fact]
    public void ShowsFiveRefreshedElementsAndHidesTheOldOnesOnRefresh()
    {
        TestData.Use("work");
        Engine.Reset();
        GameScene.Build();
        GameScene.Execute("open RedPacketTiXian");
        Transform list = GameScene.Find("UIRoot/RedPacketTiXian/Work");
        // NonPublic | Instance reaches the view's private field, so renaming that field breaks
        // this line.
        var view = (WorkScrollView)typeof(RedPacketTiXianUIView).GetField("workScrollView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list.parent.GetComponent<RedPacketTiXianUIView>());
        // Passing true also collects inactive elements.
        WorkElement[] first = list.GetComponentsInChildren<WorkElement>(true);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, first.Select(e => e.IndexText.text));

        view.Refresh();
        Engine.Step();
        Assert.All(first, e => Assert.Equal("", e.IndexText.text));
        // A destroyed Unity object compares equal to null, so this proves the old elements were
        // destroyed, not just hidden.
        Assert.True(first.All(e => e == null));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, list.GetComponentsInChildren<WorkElement>(true).Select(e => e.IndexText.text));
    }
}
