using System;
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using com.bribevex.ManagerMediator;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 13 and 14: the guide highlight and the board guide, the red-packet button, the withdrawal record.</summary>
[Collection("Engine")]
public class GuideAndRedPacketTests
{
    static IdiomModel Model => IdiomModel.Instance;

    static void Start()
    {
        TestData.Use("guide-" + Guid.NewGuid());
        Engine.Reset();
        GameScene.Build();
        Engine.Step();
    }

    static GameObject Node(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject Listener(int guideId)
    {
        Engine.Reset();
        GameObject go = Node("Skill", null, typeof(GuideListener));
        go.GetComponent<GuideListener>().guideId = guideId;
        Engine.Step();
        return go;
    }

    [Fact]
    public void GuideListenerShowsItsGuideAboveTheMaskAndRemovesIt()
    {
        GameObject go = Listener(3);
        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(3, false);
        Canvas canvas = go.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal("DefaultPlus1", canvas.sortingLayerName);
        Assert.NotNull(go.GetComponent<GraphicRaycaster>());

        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(3, true);
        Engine.Step();
        Assert.Null(go.GetComponent<Canvas>());
        Assert.Null(go.GetComponent<GraphicRaycaster>());
    }

    [Fact]
    public void GuideListenerIgnoresOtherIdsAndStopsListeningWhenDestroyed()
    {
        GameObject go = Listener(3);
        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(4, false);
        Assert.Null(go.GetComponent<Canvas>());

        UnityEngine.Object.Destroy(go);
        Engine.Step();
        IdiomSignalManager.Instance.ViewSignalManager.IdiomGuideSignal.Dispatch(3, false);
        Assert.Null(go.GetComponent<Canvas>());
    }

    /// <summary>Stage 1 starts with its guide: red bricks 0, 1, 2 at the bottom left, brick 0 to tap.</summary>
    static GameController StartStage1()
    {
        Start();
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
        EventRouterSingle.Instance.Trigger(EventName.Game3D_GuideElementUpdate, new ArrayList { new[] { 9 } });
        Assert.False(element.guideElement);

        EventRouterSingle.Instance.Trigger(EventName.Game3D_GuideCheckOver);
        Assert.False(GameController.Instance.transform.Find("Mask").gameObject.activeSelf);
        Assert.Equal(0, GameController.Instance.CheckGuideById(0, element.transform));
    }

    /// <summary>A red-packet button as the main screen holds it, initialised.</summary>
    static RedPacketButtonElementView RedPacketButton()
    {
        Start();
        GameObject root = Node("RedPacketButton", null);
        Node("Text", Node("GetCash", root, typeof(EventTriggerListener)), typeof(Text));
        Node("Icon", Node("GetAD", root), typeof(EventTriggerListener), typeof(Image));
        Node("RedPacketAnimation", root);
        var button = new RedPacketButtonElementView(root.transform, null);
        button.Init();
        IdiomModel.Instance.IsAllNotHave = false;
        RedPacketManager.IsInitSuccess = true;
        RedPacketManager.Instance.isHaveRedCash = false;
        RedPacketManager.Instance.cashNum.text = "1.5";
        return button;
    }

    [Fact]
    public void RedPacketInitHidesTheButtonsAndTheWholeButtonInANextVersion()
    {
        RedPacketButtonElementView button = RedPacketButton();
        Assert.True(button.Transform.gameObject.activeSelf);
        Assert.False(button.GetCash.gameObject.activeSelf);
        Assert.False(button.GetAD.transform.parent.gameObject.activeSelf);
        Assert.False(button.RedPacketAnimation.activeSelf);

        int appVersion = ConfigManager.AppInfoConfig.AppVersion;
        ConfigManager.AppInfoConfig.AppVersion = com.bribevex.Common.Version.GetVersionNum() - 1;
        try { button.Init(); }
        finally { ConfigManager.AppInfoConfig.AppVersion = appVersion; }
        Assert.False(button.Transform.gameObject.activeSelf);
    }

    [Fact]
    public void RedPacketRefreshShowsCashOrRewardButton()
    {
        RedPacketButtonElementView button = RedPacketButton();
        var refresh = new RedPacketButtonParameter { IsRefreshButton = true };
        button.Refresh(refresh);
        Assert.True(button.GetCash.gameObject.activeSelf);
        Assert.False(button.GetAD.transform.parent.gameObject.activeSelf);
        Assert.Equal("1.5", button.GetCashText.text);

        RedPacketManager.Instance.isHaveRedCash = true;
        button.Refresh(refresh);
        Assert.False(button.GetCash.gameObject.activeSelf);
        Assert.True(button.GetAD.transform.parent.gameObject.activeSelf);
        Engine.Run(0.1f);
        Assert.NotEqual(0f, button.GetADIcon.transform.eulerAngles.z);
    }

    [Fact]
    public void RedPacketAnimationShowsForOneAndAHalfSecondsWithCash()
    {
        RedPacketButtonElementView button = RedPacketButton();
        RedPacketManager.Instance.isHaveRedCash = true;
        button.Refresh(new RedPacketButtonParameter { IsCanPlayRedPacketAnimation = true });
        Assert.True(button.RedPacketAnimation.activeSelf);
        Assert.False(button.GetAD.transform.parent.gameObject.activeSelf);
        Engine.Run(1.4f);
        Assert.False(button.RedPacketAnimation.activeSelf);
    }

    [Fact]
    public void RedPacketRefreshChangesNothingUninitialisedOrWhenAllNotHave()
    {
        RedPacketButtonElementView button = RedPacketButton();
        var all = new RedPacketButtonParameter { IsRefreshButton = true, IsCanPlayRedPacketAnimation = true };
        RedPacketManager.Instance.isHaveRedCash = true;
        RedPacketManager.IsInitSuccess = false;
        button.Refresh(all);
        RedPacketManager.IsInitSuccess = true;
        IdiomModel.Instance.IsAllNotHave = true;
        button.Refresh(all);
        IdiomModel.Instance.IsAllNotHave = false;
        Assert.False(button.GetAD.transform.parent.gameObject.activeSelf);
        Assert.False(button.RedPacketAnimation.activeSelf);
    }

    [Fact]
    public void RedPacketClicksReachTheCashService()
    {
        RedPacketButtonElementView button = RedPacketButton();
        button.Refresh(new RedPacketButtonParameter { IsRefreshButton = true });
        ServiceLog.Calls.Clear();
        button.GetCash.Click();
        button.GetAD.transform.parent.gameObject.SetActive(true);
        button.GetAD.Click();
        Assert.Equal(new[] { "RedPacketManager.GetCashHandler", "RedPacketManager.GetADHandler True" }, ServiceLog.Calls);
    }

    [Fact]
    public void WithdrawalRecordOpensAndQuitCloses()
    {
        Start();
        GameScene.Execute("open RedPacketTiXianJiLu");
        Assert.NotNull(GameScene.Find("UIRoot/RedPacketTiXianJiLu"));
        GameScene.Execute("click UIRoot/RedPacketTiXianJiLu/Quit");
        Assert.Null(GameScene.Find("UIRoot/RedPacketTiXianJiLu"));
    }
}
