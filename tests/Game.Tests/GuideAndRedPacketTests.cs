/*
 * Checks the guide highlight on the main screen's Start button, the board guide state held by
 * GameController, the red-packet buttons and the RedPacketTiXianJiLu screen. Start gives each test
 * a new data name from a fresh GUID, resets the engine and builds the scene. Red-packet state sits
 * in RedPacketManager's static IsInitSuccess and instance fields, and tests set it before the main
 * screen opens, which is when the buttons are checked. Clicks go through GameScene commands, and
 * the ServiceLog stub records which red-packet handlers were reached.
 */
using System;
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;
using com.bribevex.ManagerMediator;
using com.bribevex.SDK.RedPacket;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The guide highlight and the board guide, the red-packet button (both on the opened main
/// screen), the withdrawal record.</summary>
[Collection("Engine")]
public class GuideAndRedPacketTests
{
    /// <summary>
    /// Read on each access, so after Engine.Reset it returns the current model.
    /// </summary>
    static IdiomModel Model => IdiomModel.Instance;

    static void Start()
    {
        // A new GUID per call gives each test its own data name.
        TestData.Use("guide-" + Guid.NewGuid());
        Engine.Reset();
        GameScene.Build();
        // One step after the build, before any screen is opened.
        Engine.Step();
    }

    /// <summary>The main screen opened through the game's open signal, as `open` does.</summary>
    static Transform MainScreen()
    {
        GameScene.Execute("open IdiomMain");
        return GameScene.Find("UIRoot/IdiomMain");
    }

    /// <summary>The main screen's guided button (guide 1), the screen opened in a fresh scene.</summary>
    static GameObject Listener()
    {
        Start();
        // Start is the button that guide 1 highlights.
        return MainScreen().Find("Start").gameObject;
    }

    [Fact]
    public void GuideListenerShowsItsGuideAboveTheMaskAndRemovesIt()
    {
        GameObject go = Listener();
        // Guide 1 on the button adds a Canvas with overriding sorting on layer DefaultPlus1 and a
        // GraphicRaycaster, so the button draws and takes clicks above the mask.
        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(1, false);
        Canvas canvas = go.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal("DefaultPlus1", canvas.sortingLayerName);
        Assert.NotNull(go.GetComponent<GraphicRaycaster>());

        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(1, true);
        // With true the two components are removed; the step lets the removal take effect before
        // the null checks.
        Engine.Step();
        Assert.Null(go.GetComponent<Canvas>());
        Assert.Null(go.GetComponent<GraphicRaycaster>());
    }

    [Fact]
    public void GuideListenerIgnoresOtherIdsAndStopsListeningWhenDestroyed()
    {
        GameObject go = Listener();
        // A guide id other than the button's own adds nothing.
        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(4, false);
        Assert.Null(go.GetComponent<Canvas>());

        // Closing IdiomMain and stepping once; after this a dispatch for guide 1 no longer adds a
        // Canvas.
        Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch("IdiomMain");
        Engine.Step();
        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(1, false);
        Assert.Null(go.GetComponent<Canvas>());
    }

    /// <summary>Stage 1 starts with its guide: red bricks 0, 1, 2 at the bottom left, brick 0 to tap.</summary>
    static GameController StartStage1()
    {
        Start();
        // Level 1 selects stage 1's guide, and three false entries select no items. CurrentLevel
        // starts the stage with an empty callback, and three seconds let the board build.
        Model.RealLevel = 1;
        Model.SelectItems = new bool[3];
        Model.CurrentLevel(() => { });
        Engine.Run(3);
        return GameController.Instance;
    }

    [Fact]
    public void GuideElementUpdateRefreshesTheGuideLook()
    {
        StartStage1();
        Element element = GameData.Instance.elements[9];
        element.guideElement = true;
        // The event carries an int array of ids inside its argument list; element 9, marked by
        // hand just before, reads false after it.
        EventRouterSingle.Instance.Trigger(EventName.Game3D_GuideElementUpdate, new ArrayList { new[] { 9 } });
        Assert.False(element.guideElement);

        EventRouterSingle.Instance.Trigger(EventName.Game3D_GuideCheckOver);
        // Ending the guide check hides the Mask, and guide 0 on the same element then returns 0
        // instead of the 2 seen while the guide is active.
        Assert.False(GameController.Instance.transform.Find("Mask").gameObject.activeSelf);
        Assert.Equal(0, GameController.Instance.CheckGuideById(0, element.transform));
    }

    /// <summary>The main screen opened with the red-packet service ready: 1.5 in cash, a reward to claim or not.</summary>
    static Transform RedPacketScreen(bool haveCash)
    {
        // All three values are set before MainScreen because the buttons are shown or hidden when
        // the screen opens.
        RedPacketManager.IsInitSuccess = true;
        RedPacketManager.Instance.isHaveRedCash = haveCash;
        RedPacketManager.Instance.cashNum.text = "1.5";
        return MainScreen();
    }

    static bool Shown(Transform screen, string path) => screen.Find(path).gameObject.activeSelf;

    [Fact]
    public void RedPacketButtonStaysHiddenUninitialisedOrWhenAllNotHaveAndWhollyInANextVersion()
    {
        Start();
        RedPacketManager.Instance.isHaveRedCash = true;
        RedPacketManager.IsInitSuccess = false;
        Transform main = MainScreen();
        Assert.True(main.gameObject.activeSelf);
        // Even with a reward set, an uninitialised service shows none of the three red-packet
        // objects.
        Assert.False(Shown(main, "GetCash") || Shown(main, "GetAD") || Shown(main, "RedPacketAnimation"));

        IdiomModel.Instance.IsAllNotHave = true;
        // The finally block puts the flag back, so the hidden buttons are from IsAllNotHave alone,
        // and later tests see it false.
        try { main = RedPacketScreen(true); }
        finally { IdiomModel.Instance.IsAllNotHave = false; }
        Assert.False(Shown(main, "GetCash") || Shown(main, "GetAD") || Shown(main, "RedPacketAnimation"));

        int appVersion = ConfigManager.AppInfoConfig.AppVersion;
        // A configured AppVersion one below GetVersionNum leaves the whole main screen inactive,
        // not just its buttons; the old value is restored in finally.
        ConfigManager.AppInfoConfig.AppVersion = com.bribevex.Common.Version.GetVersionNum() - 1;
        try { main = MainScreen(); }
        finally { ConfigManager.AppInfoConfig.AppVersion = appVersion; }
        Assert.False(main.gameObject.activeSelf);
    }

    [Fact]
    public void RedPacketButtonShowsCashOrTheRewardWithItsAnimation()
    {
        Start();
        Transform main = RedPacketScreen(false);
        Assert.True(Shown(main, "GetCash"));
        Assert.False(Shown(main, "GetAD") || Shown(main, "RedPacketAnimation"));
        // With no reward, only GetCash shows, and its text is the cashNum text, 1.5.
        Assert.Equal("1.5", main.Find("GetCash/Text").GetComponent<Text>().text);

        main = RedPacketScreen(true);
        Assert.False(Shown(main, "GetCash"));
        Assert.True(Shown(main, "GetAD") && Shown(main, "RedPacketAnimation"));
        Engine.Run(0.1f);
        // The reward icon turns within 0.1 seconds, and the animation object is hidden by about
        // 1.4 seconds.
        Assert.NotEqual(0f, main.Find("GetAD/Icon").eulerAngles.z);
        Engine.Run(1.3f);
        Assert.False(Shown(main, "RedPacketAnimation"));
    }

    [Fact]
    public void RedPacketClicksReachTheCashService()
    {
        Start();
        RedPacketScreen(false);
        // Cleared after the first screen opens, so only the two clicks are recorded, in click
        // order; the reward handler logs its argument, True.
        ServiceLog.Calls.Clear();
        GameScene.Execute("click UIRoot/IdiomMain/GetCash");
        RedPacketScreen(true);
        GameScene.Execute("click UIRoot/IdiomMain/GetAD/Icon");
        Assert.Equal(new[] { "RedPacketManager.GetCashHandler", "RedPacketManager.GetADHandler True" }, ServiceLog.Calls);
    }

    [Fact]
    public void WithdrawalRecordOpensAndQuitCloses()
    {
        Start();
        GameScene.Execute("open RedPacketTiXianJiLu");
        Assert.NotNull(GameScene.Find("UIRoot/RedPacketTiXianJiLu"));
        GameScene.Execute("click UIRoot/RedPacketTiXianJiLu/Quit");
        // Quit removes the screen, so Find returns null rather than an inactive object.
        Assert.Null(GameScene.Find("UIRoot/RedPacketTiXianJiLu"));
    }
}
