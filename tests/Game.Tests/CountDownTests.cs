using System.Collections.Generic;
using System.Reflection;
using com.bribevex.Common;
using com.bribevex.Context;
using UnityEngine;
using Xunit;

/// <summary>Countdowns ticked by the entrance every frame.</summary>
[Collection("Engine")]
public class CountDownTests
{
    [Fact]
    public void CountdownsAddReplaceRemoveTickAndElapsed()
    {
        Engine.Reset();
        new GameObject("GameEntrance").AddComponent<GameEntrance>();
        CountDownTimeManager timer = Singleton<CountDownTimeManager>.Instance;
        // The manager outlives the world: its once-a-second clock starts again with the new one.
        typeof(CountDownTimeManager).GetField("_timeCalcLastTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(timer, 0f);

        var reports = new List<int>();
        Assert.True(timer.AddEveryDelegateToTimeCalc("a", 10, reports.Add));
        Assert.Equal(new[] { 10 }, reports);                            // at once
        Engine.Run(5f);
        Assert.Equal(new[] { 10, 9, 8, 7, 6 }, reports);               // about once a second
        Assert.Equal(5f, timer.GetCalcTime("a"), 1);

        // Over: one last report of 0, then none until removed.
        Engine.Run(7f);
        Assert.Equal(new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }, reports);
        Assert.True(timer.GetCalcTime("a") > 10);
        Assert.True(timer.RemoveFromTimeCalc("a"));
        Assert.Equal(-1, timer.GetCalcTime("a"));
        Assert.False(timer.RemoveFromTimeCalc("a"));

        // Adding a key again restarts it.
        reports.Clear();
        timer.AddEveryDelegateToTimeCalc("b", 3, reports.Add);
        Engine.Run(2f);
        Assert.Equal(2, reports[^1]);
        Assert.True(timer.AddEveryDelegateToTimeCalc("b", 3, reports.Add));
        Assert.Equal(3, reports[^1]);
        Assert.Equal(0f, timer.GetCalcTime("b"), 1);
        Assert.True(timer.RemoveFromTimeCalc("b"));

        // A zero duration reports once and is not kept.
        reports.Clear();
        Assert.False(timer.AddEveryDelegateToTimeCalc("z", 0, reports.Add));
        Assert.Equal(new[] { 0 }, reports);
        Assert.Equal(-1, timer.GetCalcTime("z"));

        // Generated keys are new each call.
        string k1 = timer.AddEveryDelegateToTimeCalc(4f), k2 = timer.AddEveryDelegateToTimeCalc(4f);
        Assert.NotEqual(k1, k2);
        Assert.Equal(0f, timer.GetCalcTime(k1), 1);
        Assert.True(timer.RemoveFromTimeCalc(k1) && timer.RemoveFromTimeCalc(k2));
    }
}
