/*
 * Runs the idiom screens through GameScene commands and signals: the level start dialog, the win
 * screen, the fail panel, the play screen, the energy video and the plot. It checks texts, shown
 * objects, model values and events. GameFail serves as the start dialog when opened with 0 and as
 * the fail panel when opened with 1. Starting a level costs 6 energy (30 becomes 24), which is
 * also what the energy video gives, and runs of about 7 seconds cover the loading screen before
 * play. Game3DTests.Tap is reused to tap the board once a level is running.
 */
using System;
using System.Collections;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using Spine.Unity;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The idiom screens run from the start scene, and the Idiom context.</summary>
[Collection("Engine")]
public class IdiomTests
{
    static IdiomModel Model => IdiomModel.Instance;
    /// <summary>
    /// Both are read on each access, so they follow the instances made by the latest reset.
    /// </summary>
    static IdiomSignalManager.ViewManager Signals => IdiomSignalManager.Instance.ViewSignalManager;

    /// <summary>A fresh scene and save folder: level 1, 30 energy, no items.</summary>
    static void Start()
    {
        // A new GUID per call gives each test its own save folder.
        TestData.Use("idiom-" + Guid.NewGuid());
        Engine.Reset();
        GameData.Instance.GameState = GameStates.None;   // a new run has no board yet: none is left from an earlier test
        GameScene.Build();
        Engine.Step();
    }

    static void Run(string line) => GameScene.Execute(line);
    /// <summary>
    /// The null-conditional returns null for a missing path, so At can check that a screen has
    /// closed. TextAt and Shown throw a NullReferenceException on a missing path instead.
    /// </summary>
    static GameObject At(string path) => GameScene.Find("UIRoot/" + path)?.gameObject;
    static string TextAt(string path) => At(path).GetComponent<Text>().text;
    static bool Shown(string path) => At(path).activeSelf;

    [Fact]
    public void LevelStartDialogShowsTheLevelAndStartsIt()
    {
        Start();
        int refreshed = 0;
        ArrayList started = null;
        // Counts refreshes of the main screen and keeps the last start event's arguments, to check
        // that exactly one refresh and one start follow the Exit click.
        Signals.IdiomMainUIRefreshSignal.AddListener(() => refreshed++);
        EventRouterSingle.Instance.Listen(EventName.Idiom_StartGame_Set, args => started = args);
        Run("open GameFail 0");
        Assert.Equal("第1关", TextAt("GameFail/BG/Text"));
        // The first goal is 6 blue bricks, and there is no third goal.
        Assert.Equal("6", TextAt("GameFail/BG/bg3/Item1/Value"));
        Assert.Equal("Target_Brick_Blue", At("GameFail/BG/bg3/Item1/Icon").GetComponent<Image>().sprite.name);
        Assert.False(Shown("GameFail/BG/bg3/Item2"));
        Assert.False(Shown("GameFail/FailBG"));
        Assert.True(Shown("GameFail/BG/bg4/Item0/Lock"));
        // At level 1 the item slot is locked, and the finger points at Exit under the guide mask.
        Assert.True(Shown("GameFail/BG/GuideMask") && Shown("GameFail/BG/Exit/finger"));

        Run("click UIRoot/GameFail/BG/Exit");
        Assert.NotNull(At("IdiomLoading"));
        Engine.Run(7);
        // The start event carries the level followed by three item flags, all false because no
        // item was selected.
        Assert.Equal(new ArrayList { 1, false, false, false }, started);
        Assert.NotNull(At("IdiomFillInTheBlank"));
        Assert.Null(At("IdiomLoading"));
        Assert.Null(At("GameFail"));
        Assert.Equal(36, GameData.Instance.elements.Count);
        // Energy drops from 30 to 24 on starting, and Model.Init does not restore it.
        Assert.Equal(24, Model.Energy);
        Assert.Equal(1, refreshed);
        Model.PlayKCDog("lianji");
        // PlayKCDog sets the named animation on track 0 of the KC skeleton in the play screen.
        Assert.Equal("lianji", At("IdiomFillInTheBlank/KC").GetComponent<SkeletonAnimation>().state.GetCurrent(0).ToString());
        Model.Init();
        Assert.Equal(24, Model.Energy);
    }

    [Fact]
    public void ItemsUnlockAtLevelSevenWithTheItemGuideAndAVideoForAnEmptyItem()
    {
        Start();
        Model.Level = 7;
        Run("open GameFail 0");
        // From level 7 the item guide points at Item0 instead of Exit, and the slot is unlocked
        // with a count of 1.
        Assert.True(Shown("GameFail/Guide") && Shown("GameFail/BG/bg4/Item0/finger"));
        Assert.False(Shown("GameFail/BG/Exit/finger"));
        Assert.False(Shown("GameFail/BG/bg4/Item0/Lock"));
        Assert.Equal("1", TextAt("GameFail/BG/bg4/Item0/Value"));

        Run("click UIRoot/GameFail/BG/bg4/Item0");
        // Selecting Item0 moves the finger back to Exit and closes the item guide.
        Assert.True(Shown("GameFail/BG/bg4/Item0/Selected"));
        Assert.True(Shown("GameFail/BG/Exit/finger"));
        Assert.False(Shown("GameFail/Guide"));

        ServiceLog.Calls.Clear();
        Run("click UIRoot/GameFail/BG/bg4/Item1");
        // Item1's stock is empty, so the tap plays a video, which grants one item 13 but leaves
        // the slot unselected.
        Assert.Contains("IdiomSDKManager.showVideo", ServiceLog.Calls);
        Assert.Equal(1, Model.GetItemsNumById(13));
        Assert.Equal("1", TextAt("GameFail/BG/bg4/Item1/Value"));
        Assert.False(Shown("GameFail/BG/bg4/Item1/Selected"));

        Run("click UIRoot/GameFail/BG/Exit");
        Engine.Run(7);
        // Only the selected item is spent: Item0's stock, id 12, falls to 0 and id 13 keeps its 1.
        // The board then holds an explodable element.
        Assert.Equal(0, Model.GetItemsNumById(12));
        Assert.Equal(1, Model.GetItemsNumById(13));
        Assert.Contains(GameData.Instance.elements.Values, e => e is ExplodeAbleElement);
    }

    [Fact]
    public void LevelsBelowSevenIgnoreItemTapsAndCloseLeavesTheDialog()
    {
        Start();
        Model.Level = 6;
        Run("open GameFail 0");
        Run("click UIRoot/GameFail/BG/bg4/Item0");
        Assert.False(Shown("GameFail/BG/bg4/Item0/Selected"));
        // Below level 7 the item tap selects nothing, and the count text stays empty.
        Assert.Equal("", TextAt("GameFail/BG/bg4/Item0/Value"));
        Run("click UIRoot/GameFail/BG/Close");
        Assert.Null(At("GameFail"));
    }

    [Fact]
    public void LevelsAboveTwoHundredWrapIntoTheStageTable()
    {
        Start();
        Run("open GameFail 0");
        Model.Level = 201;
        ArrayList started = null;
        EventRouterSingle.Instance.Listen(EventName.Idiom_StartGame_Set, args => started = args);
        At("GameFail").GetComponent<GameFailUIView>().StartGame(201);
        // Level 201 plays stage 132: RealLevel and the start event use 132, while CurLevel keeps
        // 201.
        Assert.Equal(132, Model.RealLevel);
        Assert.Equal(201, Model.CurLevel);
        Assert.Equal(132, started[0]);
    }

    [Fact]
    public void WinOpensTheWinScreenWithStarsAndExitsToThePlot()
    {
        Start();
        Model.CurLevel = Model.RealLevel = 1;
        Model.CurScore = 80;
        Model.CurMaxScore = 100;
        // The win path reads CurScore and CurMaxScore: 80 of 100 gives two stars, so Star0 and
        // Star1 show and Star2 does not. Winning the current level raises Level from 1 to 2.
        Signals.IdiomContinueGameSignal.Dispatch();
        Engine.Step();
        Assert.Equal(2, Model.Level);
        Assert.Equal("第1关", TextAt("GameWin/BG/Text"));
        Assert.True(Shown("GameWin/BG/Star1/Star"));
        Assert.False(Shown("GameWin/BG/Star2/Star"));
        Assert.False(Shown("GameWin/BG/bg3/Item2"));
        Assert.Equal("cg_chenggong2", At("GameWin/Cat/CatAni").GetComponent<SkeletonAnimation>().state.GetCurrent(0).ToString());

        Run("click UIRoot/GameWin/BG/Exit");
        // Exit leads back to the main screen with the plot opened on it, given 1 and 1.
        Engine.Run(5);
        Assert.NotNull(At("IdiomMain"));
        Assert.Null(At("GameWin"));
        Assert.NotNull(At("Plot"));
        Assert.Equal(new object[] { 1, 1 }, At("Plot").GetComponent<PlotUIView>().ShowParams);
    }

    [Theory]
    [InlineData(100, 3)]
    [InlineData(50, 1)]
    [InlineData(30, 0)]
    public void StarsFollowTheScoreRatio(int score, int stars)
    {
        Start();
        Model.Level = 5;
        Model.CurLevel = Model.RealLevel = 2;
        Model.CurScore = score;
        Model.CurMaxScore = 100;
        // CurStar follows CurScore / CurMaxScore: 100/100 gives 3, 50/100 gives 1, 30/100 gives 0.
        Assert.Equal(stars, Model.CurStar);
        Signals.IdiomContinueGameSignal.Dispatch();
        Engine.Step();
        // Replaying level 2 with Level at 5 leaves Level unchanged.
        Assert.Equal(5, Model.Level);
        for (int i = 0; i < 3; i++)
        {
            // Star i shows only when i is below the star count.
            Assert.Equal(i < stars, Shown("GameWin/BG/Star" + i + "/Star"));
        }
    }

    [Fact]
    public void FailPanelClosesToTheMainScreen()
    {
        Start();
        Run("open GameFail 1");
        Assert.False(Shown("GameFail/BG"));
        Assert.True(Shown("GameFail/FailBG"));
        Assert.Equal("cg_shibai_Material", At("GameFail/FailBG/EffectFail/Ani").GetComponent<MeshRenderer>().material.name);

        ServiceLog.Calls.Clear();
        Run("click UIRoot/GameFail/FailBG/Close");
        // Closing the fail panel shows an interstitial ad through the SDK stub, then returns to
        // the main screen without leaving a loading screen.
        Assert.Contains("IdiomSDKManager.showInterstitialAd", ServiceLog.Calls);
        Assert.Null(At("GameFail"));
        Engine.Run(5);
        Assert.NotNull(At("IdiomMain"));
        Assert.Null(At("IdiomLoading"));
    }

    [Fact]
    public void ReturnFromALevelLeavesOnlyTheMainScreen()
    {
        Start();
        Run("open GameFail 0");
        Run("click UIRoot/GameFail/BG/Exit");
        Engine.Run(7);
        Run("open GameFail 1");
        Run("click UIRoot/GameFail/FailBG/Close");
        Engine.Run(5);
        // After a start and a fail close, UIRoot holds exactly these two children, in this order.
        Assert.Equal(new[] { "LoginRoot", "IdiomMain" }, GameScene.Find("UIRoot").Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void PlayScreenShowsTheMovesAndGoalsLeft()
    {
        Start();
        Run("open GameFail 0");
        Run("click UIRoot/GameFail/BG/Exit");
        Engine.Run(7);
        Assert.Equal("Target_Brick_Red", At("IdiomFillInTheBlank/Target/Item0/Icon").GetComponent<Image>().sprite.name);
        Assert.False(Shown("IdiomFillInTheBlank/Target/Item2"));
        Game3DTests.Tap(0, 0);
        Engine.Run(3);
        Assert.Equal("19", TextAt("IdiomFillInTheBlank/Step"));
        // Clearing three red bricks leaves 3 of the red goal; the blue goal stays at 6.
        Assert.Equal("3", TextAt("IdiomFillInTheBlank/Target/Item0/Value"));
        Assert.Equal("6", TextAt("IdiomFillInTheBlank/Target/Item1/Value"));

        // With this skill state on, the next tap on (0, 0) leaves the counters at their starting
        // values: 20 moves and 6 red.
        Run("event Game3D_GodSkillState true GodLastStep");
        Game3DTests.Tap(0, 0);
        Engine.Run(3);
        Assert.Equal("20", TextAt("IdiomFillInTheBlank/Step"));
        Assert.Equal("6", TextAt("IdiomFillInTheBlank/Target/Item0/Value"));
    }

    [Fact]
    public void EnergyVideoGivesTheEnergyOfOneStart()
    {
        Start();
        Model.Energy = 0;
        Run("open VideoForItem 2");
        Run("click UIRoot/VideoForItem/BG/Video");
        // The video gives 6 energy, exactly one start's cost, so CheckEnergyLack reports no lack.
        Assert.Equal(6, Model.Energy);
        Assert.False(Model.CheckEnergyLack());
        Assert.Null(At("VideoForItem"));
    }

    [Fact]
    public void FailPanelRestartReplaysTheLevel()
    {
        Start();
        Run("open GameFail 1");
        Run("click UIRoot/GameFail/FailBG/Restart");
        Engine.Run(7);
        Assert.NotNull(At("IdiomFillInTheBlank"));
        // Restart spends 6 energy like a first start and resets the moves to 20.
        Assert.Equal(20, Model.StepLeft);
        Assert.Equal(24, Model.Energy);
    }

    [Fact]
    public void LackingEnergyOffersAVideoOrLeavesTheFailPanel()
    {
        Start();
        Model.Energy = 5;
        Run("open GameFail 0");
        Run("click UIRoot/GameFail/BG/Exit");
        // With 5 energy, below one start's 6, Exit closes the dialog and opens the energy video
        // and a prompt instead of starting.
        Assert.Null(At("GameFail"));
        Assert.NotNull(At("VideoForItem"));
        Assert.NotNull(At("Prompt"));

        // A far-future EnergyInfinityTime removes the lack whatever the energy; it is reset to 0
        // so the Restart below meets the lack again.
        Model.EnergyInfinityTime = long.MaxValue;
        Assert.False(Model.CheckEnergyLack());
        Model.EnergyInfinityTime = 0;
        Run("open GameFail 1");
        Run("click UIRoot/GameFail/FailBG/Restart");
        Assert.Null(At("GameFail"));
        Engine.Run(5);
        Assert.NotNull(At("IdiomMain"));
        // Restart with too little energy returns to the main screen and spends nothing.
        Assert.Equal(5, Model.Energy);
    }

    [Fact]
    public void PlotPlaysItsLinesBySideThenOpensTheLevelStartDialog()
    {
        Start();
        Run("open Plot 1 0");
        Run("click UIRoot/Plot/Panel/Forward");         // before the delayed first line: it starts the line once
        Engine.Run(1.6f);
        Assert.Equal("小猫", TextAt("Plot/Panel/Dialog/Dialog0/NameText"));
        Assert.Equal("Avatar_Cat", At("Plot/Panel/Dialog/Role0/RoleImage").GetComponent<Image>().sprite.name);
        Assert.False(Shown("Plot/Panel/Dialog/Dialog1"));
        Run("click UIRoot/Plot/Panel/Forward");         // within half a second of the line's end: Forward is hidden

        Engine.Run(1);
        Run("click UIRoot/Plot/Panel/Forward");
        Engine.Run(0.3f);
        // ComponentTests.Log collects the log written during the click, so the entry message can
        // be checked as absent.
        Assert.DoesNotContain("头像进入对话", ComponentTests.Log(() => Run("click UIRoot/Plot/Panel/Forward")));  // finishes the entry, plays it not again
        Engine.Run(3);
        // The second line belongs to the other side: Dialog1 shows and Dialog0 hides, and the
        // third line swaps them back.
        Assert.False(Shown("Plot/Panel/Dialog/Dialog0"));
        Assert.True(Shown("Plot/Panel/Dialog/Dialog1"));
        Assert.Equal("小狗", TextAt("Plot/Panel/Dialog/Dialog1/NameText"));

        Run("click UIRoot/Plot/Panel/Forward");
        Engine.Run(3);
        Assert.True(Shown("Plot/Panel/Dialog/Dialog0"));
        Assert.False(Shown("Plot/Panel/Dialog/Dialog1"));
        Run("click UIRoot/Plot/Panel/Forward");
        Engine.Run(1);
        Assert.Null(At("Plot"));
        // After the last line the plot closes and the start dialog opens in its level mode, with
        // BG shown.
        Assert.True(Shown("GameFail/BG"));
    }

    [Fact]
    public void PlotSkipAfterTheLevelOpensTheMainScreen()
    {
        Start();
        // With 1 as the second argument, skipping leads to the main screen instead of the start
        // dialog.
        Run("open Plot 1 1");
        Engine.Run(1);
        Run("click UIRoot/Plot/Panel/Skip");
        Engine.Run(1);
        Assert.Null(At("Plot"));
        Assert.NotNull(At("IdiomMain"));
    }
}
