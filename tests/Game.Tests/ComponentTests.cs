using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Game.Idiom;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 17-23 and 25: scene components in a scene built as Unity would hold them.</summary>
[Collection("Engine")]
public class ComponentTests
{
    static GameObject Node(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static string Log(Action action)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    static int Shown(GameObject[] slots) => Array.FindIndex(slots, s => s.activeSelf);

    [Fact]
    public void LotteryStepsSlowsRestsAndBlinks()
    {
        Engine.Reset();
        Node("GameEntrance").AddComponent<GameEntrance>();             // ticks the task queue
        GameObject wheel = Node("Lottery");
        GameObject[] slots = Enumerable.Range(0, 8).Select(i => Node("Select" + i, wheel)).ToArray();
        var lottery = wheel.AddComponent<LotteryControl>();
        lottery.Selects = slots;
        var results = new List<int>();
        lottery.Init(8, results.Add);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, slots.Select(s => s.activeSelf));
        lottery.StartTurn(3, 5);
        Assert.True(lottery.Spinning);
        lottery.StartTurn(3, 2);                                        // ignored while spinning
        // The wait before each step grows (in ms of ServerTime): seen at 1 ms frames.
        var gaps = new List<int>();
        int shown = 0, frames = 0;
        while (gaps.Count < 37)                                         // 37 moves: the laps end on slot 5
        {
            Engine.Step(0.001f);
            frames++;
            if (Shown(slots) != shown) { gaps.Add(frames); frames = 0; shown = Shown(slots); }
        }
        Assert.Equal(5, Shown(slots));
        Assert.True(gaps[35] > gaps[1]);
        var blinks = new List<bool>();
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
        Engine.Reset();
        var wheel = Node("ZhuanPan").AddComponent<ZhuanPanControl>();
        wheel.transform.eulerAngles = new Vector3(0, 0, 30);
        int result = -1;
        wheel.Init(i => result = i);
        Assert.Equal(0f, wheel.transform.eulerAngles.z, 3);
        wheel.StartTurn(3, 2, 8);
        Engine.Run(1.5f);
        Assert.InRange(wheel.transform.eulerAngles.z, 205f, 245f);      // half of -1710 is 225 in 0..360
        Assert.Equal(-1, result);
        Engine.Run(1.6f);
        Assert.Equal(90f, wheel.transform.eulerAngles.z, 0);           // -1710
        Assert.Equal(2, result);
    }

    [Fact]
    public void TreasureBoxOpensAndDropsItsParticle()
    {
        Engine.Reset();
        GameObject box = Node("TreasureBox");
        var skeleton = Node("Box", box).AddComponent<SkeletonAnimation>();
        Transform particles = Node("ParticleNode", box).transform;
        var treasure = box.AddComponent<TreasureBox>();
        treasure.ParticleNode = particles;
        skeleton.state.SetAnimation(0, "animation", true);
        Engine.Step();
        treasure.OpenTreasureBox();
        Assert.Equal("animation2", skeleton.state.GetCurrent(0).ToString());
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
        Engine.Run(1.9f);
        Assert.Equal("tongguan", Current());
        Engine.Run(0.2f);
        Assert.Equal("daiji", Current());
    }

    [Fact]
    public void RandomAnimationPlaysOnlyShownEnabledButtons()
    {
        Engine.Reset();
        GameObject panel = Node("Buttons");
        Animation Add(string name, bool active, bool enabled)
        {
            GameObject go = Node(name, panel);
            go.AddComponent<Button>().enabled = enabled;
            var animation = go.AddComponent<Animation>();
            animation.clip = new AnimationClip { name = "Shake", length = 0.3f };
            go.SetActive(active);
            return animation;
        }
        Animation shown = Add("A", true, true), disabled = Add("B", true, false), hidden = Add("C", false, true);
        panel.AddComponent<RandomAnimation>();
        var plays = new List<float>();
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
        Engine.Reset();
        GameObject map = Node("Map");
        GameObject[] rows = { Node("Row0", map), Node("Row1", map) };
        foreach (GameObject row in rows)
        {
            for (int i = 0; i < 3; i++) Node("Text" + i, row);
        }
        var texts = map.AddComponent<MapShowTextContorll>();
        texts.RowTexts = rows;
        Engine.Step();
        for (int r = 0; r < 2; r++)
        {
            for (int c = 0; c < 3; c++)
            {
                Assert.Same(rows[r].transform.GetChild(c), texts.mapShowText[c, r]);
                Assert.False(texts.mapShowText[c, r].gameObject.activeSelf);
            }
        }
    }

    [Fact]
    public void SortingHelpersFollowTheCanvas()
    {
        Engine.Reset();
        GameObject ui = Node("Canvas");
        var canvas = ui.AddComponent<Canvas>();
        canvas.sortingLayerName = "UI";
        canvas.sortingOrder = 10;
        GameObject effect = Node("Effect", ui);
        var sprite = Node("Sprite", effect).AddComponent<SpriteRenderer>();
        var mesh = Node("Mesh", effect).AddComponent<MeshRenderer>();
        var particle = Node("Particle", effect).AddComponent<ParticleSystemRenderer>();
        effect.AddComponent<RendererSortingLayerSetting>().SortingOrder = 3;
        GameObject spine = Node("Spine", ui);
        spine.AddComponent<SkeletonAnimation>();
        var spineMesh = spine.AddComponent<MeshRenderer>();
        spine.AddComponent<SkeletonAnimationSortingLayerSetting>();      // OnEnable
        GameObject icons = Node("Icons", ui);
        var icon = Node("Icon", icons).AddComponent<SpriteRenderer>();
        icons.AddComponent<SpriteRendererSortingLayerSetting>();
        Engine.Step();                                                  // Start
        Assert.Equal(new[] { 12, 14, 15, 11, 10 }, new Renderer[] { sprite, mesh, particle, spineMesh, icon }.Select(r => r.sortingOrder));
        Assert.All(new Renderer[] { sprite, mesh, particle, spineMesh, icon }, r => Assert.Equal("UI", r.sortingLayerName));
    }

    [Fact]
    public void CommandsLog()
    {
        Engine.Reset();
        Assert.Contains("Idiom Start Command", Log(() => Node("IdiomRoot").AddComponent<IdiomRoot>()));
        Assert.Contains(">>>7<<<", Log(() => IdiomSignalManager.Instance.CommandSignalManager.GetStarSignal.Dispatch(7)));
    }
}
