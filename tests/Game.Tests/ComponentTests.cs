/*
 * Tests for the game's scene components, run against the engine imitation. Most tests call Screen,
 * which loads the "components" test data, rebuilds the start scene, sets the UIRoot canvas sorting
 * and opens one screen through the "open" command. Each test then drives time with Engine.Step or
 * Engine.Run and checks component state frame by frame. The tests share the engine's static state,
 * so they sit in one xUnit collection, which keeps them from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.bribevex.Context.Game.Idiom;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene components, those of the main and lucky-wheel screens as the opened screens hold them.</summary>
[Collection("Engine")]
public class ComponentTests
{
    static GameObject Node(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so the new object keeps its default local position,
        // rotation and scale under the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Console.Out is put back in the finally block, so a throwing action cannot leave later output
    /// redirected into this writer.
    /// </summary>
    internal static string Log(Action action)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>
    /// Returns the index of the first active slot, or -1 when none is active.
    /// </summary>
    static int Shown(GameObject[] slots) => Array.FindIndex(slots, s => s.activeSelf);

    /// <summary>The start scene with that screen opened through the game's open signal, as `open` does.</summary>
    static Transform Screen(string name, string canvasLayer = "Default", int canvasOrder = 0)
    {
        TestData.Use("components");
        Engine.Reset();
        GameScene.Build();
        Canvas canvas = GameScene.Find("UIRoot").GetComponent<Canvas>();
        // The canvas sorting is set before the screen is opened, so anything that reads the canvas
        // while the screen opens sees these values.
        canvas.sortingLayerName = canvasLayer;
        canvas.sortingOrder = canvasOrder;
        GameScene.Execute("open " + name);
        return GameScene.Find("UIRoot/" + name);
    }

    [Fact]
    public void LotteryStepsSlowsRestsAndBlinks()
    {
        var lottery = Screen("TurnTable").Find("Lottery").GetComponent<LotteryControl>();
        GameObject[] slots = lottery.Selects;
        var results = new List<int>();
        lottery.Init(8, results.Add);
        // After Init with 8 slots, only slot 0 is shown.
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, slots.Select(s => s.activeSelf));
        lottery.StartTurn(3, 5);
        Assert.True(lottery.Spinning);
        lottery.StartTurn(3, 2);                                        // ignored while spinning
        // The wait before each step grows (in ms of ServerTime): seen at 1 ms frames.
        var gaps = new List<int>();
        int shown = 0, frames = 0;
        // The count starts at slot 0, and 37 moves end on slot 5 because 37 mod 8 = 5.
        while (gaps.Count < 37)                                         // 37 moves: the laps end on slot 5
        {
            Engine.Step(0.001f);
            frames++;
            // Each frame is 1 ms, so the frame count since the last change is the wait in ms
            // before that step.
            if (Shown(slots) != shown) { gaps.Add(frames); frames = 0; shown = Shown(slots); }
        }
        Assert.Equal(5, Shown(slots));
        // A late wait (move 36) must be longer than an early one (move 2), which checks that the
        // steps slow down.
        Assert.True(gaps[35] > gaps[1]);
        var blinks = new List<bool>();
        // After landing, slot 5 is sampled 0.1 s in and then every 0.2 s; it alternates between
        // hidden and shown, and the spin only ends after the blinking, with one result reported.
        Engine.Run(0.1f, 0.01f);
        Assert.True(lottery.Spinning);
        for (int i = 0; i < 5; i++)
        {
            Engine.Run(0.2f, 0.01f);
            blinks.Add(slots[5].activeSelf);
        }
        Assert.Equal(new[] { false, true, false, true, false }, blinks);
        Assert.False(lottery.Spinning);
        Assert.Equal(new[] { 5 }, results);
    }

    [Fact]
    public void WheelTurnsToTheSlotAndReports()
    {
        var wheel = Screen("TurnTable").Find("Wheel").GetComponent<ZhuanPanControl>();
        wheel.transform.eulerAngles = new Vector3(0, 0, 30);
        var results = new List<int>();
        wheel.Init(results.Add);
        // Init resets the wheel's 30° start angle to 0.
        Assert.Equal(0f, wheel.transform.eulerAngles.z, 3);
        wheel.StartTurn(3, 2, 8);
        float turned = 0, last = 0;
        for (int frame = 0; frame < 45; frame++)                         // 1.5 s, summing each frame's turn
        {
            Engine.Step();
            // Wraps each frame's change of z into [-180, 180) so that passing 0/360 counts as a
            // small step: 10 to 350 gives (340 % 360 + 540) % 360 - 180 = -20, and 350 to 10 gives
            // (-340 + 540) % 360 - 180 = 20.
            turned += ((wheel.transform.eulerAngles.z - last) % 360 + 540) % 360 - 180;
            last = wheel.transform.eulerAngles.z;
        }
        // The angle falls as the wheel turns, so a sum below -720 means more than two full turns.
        Assert.True(turned < -720, "turned " + turned);                // the full turns are taken
        wheel.StartTurn(3, 5, 8);                                       // ignored while spinning
        Assert.Empty(results);
        Engine.Run(1.6f);
        // -1710 + 5 × 360 = 90, which is the angle reported once the turn settles.
        Assert.Equal(90f, wheel.transform.eulerAngles.z, 0);           // -1710
        Assert.Equal(new[] { 2 }, results);
    }

    [Fact]
    public void TreasureBoxOpensAndDropsItsParticle()
    {
        var treasure = Screen("IdiomMain").Find("TreasureBox").GetComponent<TreasureBox>();
        var skeleton = treasure.GetComponentInChildren<SkeletonAnimation>();
        Transform particles = treasure.ParticleNode;
        treasure.OpenTreasureBox();
        Assert.Equal("animation2", skeleton.state.GetCurrent(0).ToString());
        // The dropped particle takes the "(Clone)" name of an instantiated copy; it is still there
        // at 0.9 s and gone by 1.1 s.
        Assert.Equal("vfx_xinxinbaoxiang_lizi2(Clone)", particles.GetChild(0).name);
        Engine.Run(0.9f);
        Assert.Equal(1, particles.childCount);
        Engine.Run(0.2f);
        Assert.Equal(0, particles.childCount);
        treasure.OpenTreasureBox();
        Assert.Equal("animation3", skeleton.state.GetCurrent(0).ToString());
    }

    [Fact]
    public void CatReactsThenIdlesTwoSecondsAfterTheLast()
    {
        Engine.Reset();
        GameObject cat = Node("Cat");
        var skeleton = cat.AddComponent<SkeletonAnimation>();
        var kc = cat.AddComponent<KC>();
        Engine.Step();
        // Reads the name of the animation on track 0.
        string Current() => skeleton.state.GetCurrent(0).ToString();
        kc.Right();
        Assert.Equal("xiaochu", Current());
        Engine.Run(1f);
        kc.Combol();
        Assert.Equal("lianji", Current());
        kc.Wrong();
        Assert.Equal("shibai", Current());
        kc.Drink();
        Assert.Equal("tongguan", Current());
        // Drink came last, so the reaction stays for 1.9 s and idle takes over only after the
        // two-second mark (checked at 2.1 s).
        Engine.Run(1.9f);
        Assert.Equal("tongguan", Current());
        Engine.Run(0.2f);
        Assert.Equal("daiji", Current());
    }

    [Fact]
    public void RandomAnimationPlaysOnlyShownEnabledButtons()
    {
        Transform buttons = Screen("IdiomMain").Find("Buttons");
        Animation shown = buttons.Find("Sign").GetComponent<Animation>(), disabled = buttons.Find("Shop").GetComponent<Animation>(), hidden = buttons.Find("Gift").GetComponent<Animation>();
        Engine.Run(1.1f);                                               // the clips' own first plays and the first pick end
        disabled.GetComponent<Button>().enabled = false;
        hidden.gameObject.SetActive(false);
        var plays = new List<float>();
        // Engine.Step advances 1/30 s by default (45 steps are 1.5 s above), so 150 steps cover 5
        // s; the 0.04 s tolerance is a little more than one frame.
        for (int i = 0; i < 150; i++)
        {
            bool was = shown.isPlaying;
            Engine.Step();
            if (!was && shown.isPlaying) plays.Add(Time.time);
            Assert.False(disabled.isPlaying || hidden.isPlaying);
        }
        Assert.True(plays.Count >= 3);
        for (int i = 1; i < plays.Count; i++)
        {
            Assert.InRange(plays[i] - plays[i - 1], 1.2f - 0.04f, 1.5f + 0.04f);
        }
    }

    [Fact]
    public void MapTextIndexesCellsAndHidesThem()
    {
        Transform map = Screen("IdiomMain").Find("Map");
        var texts = map.GetComponent<MapShowTextContorll>();
        for (int r = 0; r < 2; r++)
        {
            for (int c = 0; c < 2; c++)
            {
                // mapShowText is indexed [column, row], while the scene holds rows ("Row" + r)
                // whose children are the columns.
                Assert.Same(map.Find("Row" + r).GetChild(c), texts.mapShowText[c, r]);
                Assert.False(texts.mapShowText[c, r].gameObject.activeSelf);
            }
        }
    }

    [Fact]
    public void SortingHelpersFollowTheCanvas()
    {
        // Canvas layer "UI" and order 10 are set so that every renderer can be seen to take the
        // canvas layer.
        Transform main = Screen("IdiomMain", "UI", 10);
        GameObject effect = Node("Effect", main.gameObject);
        var sprite = Node("Sprite", effect).AddComponent<SpriteRenderer>();
        var mesh = Node("Mesh", effect).AddComponent<MeshRenderer>();
        var particle = Node("Particle", effect).AddComponent<ParticleSystemRenderer>();
        effect.AddComponent<RendererSortingLayerSetting>().SortingOrder = 3;
        Engine.Step();                                                  // Start
        var spineMesh = main.Find("Spine/Cat").GetComponent<MeshRenderer>();
        var icon = main.Find("Sprite/Star").GetComponent<SpriteRenderer>();
        Assert.Equal(new[] { 12, 14, 15, 11, 10 }, new Renderer[] { sprite, mesh, particle, spineMesh, icon }.Select(r => r.sortingOrder));
        Assert.All(new Renderer[] { sprite, mesh, particle, spineMesh, icon }, r => Assert.Equal("UI", r.sortingLayerName));
    }

    [Fact]
    public void CommandsLog()
    {
        Engine.Reset();
        // Only the AddComponent call is captured, so the message must be printed while the
        // component is added, before any engine step.
        Assert.Contains("Idiom Start Command", Log(() => Node("IdiomRoot").AddComponent<IdiomRoot>()));
        // Dispatch(7) must print the dispatched number between ">>>" and "<<<".
        Assert.Contains(">>>7<<<", Log(() => IdiomSignalManager.Instance.CommandSignalManager.GetStarSignal.Dispatch(7)));
    }
}
