/*
 * Drives the 3D board through the same scene build, login click and `event` commands that the
 * start program uses, then reads the results from the shared GameData board and the GameController
 * singleton. Play resets the engine and starts a stage, so every test calls it first, and a second
 * Play in the same test replaces the stage. Tap turns a board coordinate into a screen point and
 * presses it through the engine, so input takes the game's normal tap path. Other tests call
 * GameData.HurtElements and ReBuildData directly to damage chosen cells without a tap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;
using UnityEngine;
using Wintellect.PowerCollections;
using Xunit;

/// <summary>Stages played through GameController as the start program runs it, the board guide included.</summary>
[Collection("Engine")]
public class Game3DTests
{
    /// <summary>
    /// Both properties are evaluated on each read, so after Engine.Reset and a new Play they return
    /// the instances current at that moment rather than ones cached earlier.
    /// </summary>
    internal static GameData Board => GameData.Instance;
    internal static GameController Controller => SingletonMonoBehaviour<GameController>.Instance;

    /// <summary>The start scene, logged in (skills loaded), then `event Game3D_Start stage`; guideLevel is the level whose guide applies.</summary>
    internal static void Play(int stage, int guideLevel = 0)
    {
        // A fixed data name, so every Play in this class shares one data set, unlike the per-call
        // GUID names the other two test classes use.
        TestData.Use("game3d");
        Engine.Reset();
        GameScene.Build();
        // Half a second of frames comes before the login click, and three seconds after it, so the
        // login has finished before the stage event is sent.
        Engine.Run(0.5f);
        GameScene.Execute("click UIRoot/LoginRoot/Login/WeiXinLogin");
        Engine.Run(3f);
        // Set before the start event so the stage starts with this level's guide. Play(1, 1) shows
        // the mask that GuideLetsOnlyItsElementsTakeTaps checks.
        IdiomModel.Instance.RealLevel = guideLevel;
        // The stage number is appended to the command text: Play(3) sends "event Game3D_Start 3".
        GameScene.Execute("event Game3D_Start " + stage);
        // The board is expected to be built and settled after this run; StartBuildsTheStageBoard
        // checks Settled with no further frames.
        Engine.Run(2.5f);
    }

    /// <summary>
    /// A 2x2 piece is returned from each of its four cells (At(4, 3) and At(5, 4) on stage 5), and
    /// a cell emptied by HurtElements without ReBuildData returns null.
    /// </summary>
    internal static Element At(int x, int y) => Board.GetElementAt(Board.CoordToId(x, y));

    /// <summary>
    /// Projects the cell's world position from GetPosition (second argument 1) through the main
    /// camera, giving the pixel point a tap must press.
    /// </summary>
    internal static Vector3 Screen(int x, int y) => Camera.main.WorldToScreenPoint(Board.GetPosition(Board.CoordToId(x, y), 1));

    internal static void Tap(int x, int y)
    {
        Engine.Press(Screen(x, y));
        // One step lets the engine handle the press; tests that need the clear or the fall to play
        // out follow with Engine.Run.
        Engine.Step();
    }

    /// <summary>Every cell holds a piece and none is moving.</summary>
    internal static bool Settled() => Board.elements.Values.All(e => e != null) && !Board.HaveNoneNormalElement();

    internal static List<ArrayList> Heard(EventName name)
    {
        var heard = new List<ArrayList>();
        // The returned list is live and fills as the event is triggered after this call. Events
        // from earlier are not captured, and the listener is never removed.
        EventRouterSingle.Instance.Listen(name, heard.Add);
        return heard;
    }

    /// <summary>
    /// Matches by name prefix over every Transform under UIRoot, so a screen object with a suffix
    /// on its name still counts.
    /// </summary>
    internal static bool Opened(string screen) => GameScene.Find("UIRoot").GetComponentsInChildren<Transform>().Any(t => t.name.StartsWith(screen));

    [Fact]
    public void StartBuildsTheStageBoard()
    {
        Play(1);
        Assert.Equal(GameStates.Normal, Board.GameState);
        // Stage 1 is 6 by 6: one brick and one frame per cell, 36 of each.
        Assert.Equal(36, Controller.BricksLayer.childCount);
        Assert.Equal(36, Controller.FramesLayer.childCount);
        Assert.True(Settled());
        Assert.Equal(ElementColor.Red, At(0, 0).Color);
        Assert.Equal(3, At(0, 0).Group.Count());
        Assert.Contains("Brick 0,0\n    Element sprite=Brick_Red_Basic", GameScene.Execute("show Game3D/Root/Bricks"));
        Assert.Equal(20, IdiomModel.Instance.StepLeft);
        Assert.Equal(1200, IdiomModel.Instance.CurMaxScore);
    }

    [Fact]
    public void TapClearsTheGroupPiecesFallAndGoalsCount()
    {
        Play(1);
        var counted = new List<int>();
        Action<int> count = counted.Add;
        // Collects the target id passed with each goal update. Clearing three red bricks yields
        // three updates, all for id 11.
        IdiomSignalManager.Instance.ViewSignalManager.UpdateTargetIdNum.AddListener(count);
        Element above = At(0, 1);
        Tap(0, 0);
        Assert.Equal(19, IdiomModel.Instance.StepLeft);
        // One move spent and 30 points for a group of three.
        Assert.Equal(30, IdiomModel.Instance.CurScore);
        Assert.Same(above, At(0, 0));                         // the column fell at once; the pieces move after
        Engine.Run(3f);
        IdiomSignalManager.Instance.ViewSignalManager.UpdateTargetIdNum.RemoveListener(count);
        Assert.Equal(new[] { 11, 11, 11 }, counted);
        Assert.Same(above, At(0, 0));
        Assert.True(Settled());
        // Checked after the run, once the cleared pieces have had time to leave the layer.
        Assert.Equal(0, Controller.BricksLayer.Cast<Transform>().Count(t => t.GetComponent<Element>().Id < 0));
    }

    [Fact]
    public void LoneBrickShakesAndNoMovesMeansNoTap()
    {
        Play(1);
        Element lone = At(3, 0);
        Vector3 home = lone.transform.position;
        // (3, 0) has no neighbour of its own colour, so the tap only shakes it: no move is spent
        // and the element stays in place.
        Tap(3, 0);
        Engine.Run(0.1f);
        Assert.NotEqual(home, lone.transform.position);       // shaking
        Engine.Run(1f);
        Assert.Same(lone, At(3, 0));
        Assert.Equal(home, lone.transform.position);
        Assert.Equal(20, IdiomModel.Instance.StepLeft);
        // With no moves left, even a valid group at (0, 0) is not cleared.
        IdiomModel.Instance.StepLeft = 0;
        Element red = At(0, 0);
        Tap(0, 0);
        Engine.Run(1f);
        Assert.Same(red, At(0, 0));
    }

    [Fact]
    public void BubblesTakeTheHitAndCagesKeepBricksApart()
    {
        Play(3);
        Assert.Equal(1, At(2, 0).Group.Count());              // blue (3,0) is caged
        Assert.True(At(3, 0).HaveCage());
        Element shielded = At(0, 0);
        Tap(1, 1);                                            // red group (0,0) (1,0) (1,1) (2,1), three under bubbles
        Engine.Run(3f);
        // The three bubble entries left after the clear are all cages, so the bubbles over the red
        // group took the hit and are gone.
        Assert.Equal(3, Board._bubbles.Count);
        Assert.All(Board._bubbles.Values, c => Assert.IsType<Cage>(c));
        Assert.Same(shielded, At(0, 0));
        Assert.False(Board.IsTarget(1010));
        Assert.True(Settled());
        Element caged = At(3, 0);
        // HurtElements with a null second argument damages the given set directly. Without
        // ReBuildData nothing falls, so the caged brick is still at (3, 0) afterwards.
        Board.HurtElements(new Set<Element> { caged }, null);   // the cage takes the hit and breaks
        Assert.Same(caged, At(3, 0));
        Assert.False(caged.HaveCage());
        Assert.Equal(2, Board._bubbles.Count);
        Assert.True(Board.IsTarget(1020));
    }

    [Fact]
    public void GoalsDoneWinsAndNoMovesLeftFails()
    {
        Play(3);
        List<ArrayList> clear = Heard(EventName.Game3D_TargetClear), medal = Heard(EventName.Medal_UpdateMission);
        Tap(1, 1);
        Engine.Run(2f);
        // Set before the last goal update, so two moves remain when the stage is won.
        IdiomModel.Instance.StepLeft = 2;                     // two moves left become missiles
        // Three updates of id 1020 complete the goals; the clear event is heard exactly once, and
        // the state turns to GameOver at once.
        for (int i = 0; i < 3; i++) Board.UpdateTarget(1020);
        Assert.Single(clear);
        Assert.Equal(GameStates.GameOver, Board.GameState);
        // Fifteen seconds let the leftover moves play out: StepLeft reaches 0 and the stage-clear
        // mission is reported last.
        Engine.Run(15f);
        Assert.Equal(MissionType.Stage_Clear_Single, medal.Last()[0]);
        Assert.Equal(0, IdiomModel.Instance.StepLeft);

        Play(1);
        // One move left: the tap spends it without meeting the goals, which ends the stage and
        // opens the fail screen.
        IdiomModel.Instance.StepLeft = 1;
        Tap(0, 0);
        Engine.Run(3f);
        Assert.Equal(GameStates.GameOver, Board.GameState);
        Assert.True(Opened(UIDefine.Name.GameFail));
    }

    [Fact]
    public void IdleShowsAHintAndQuitClearsTheBoard()
    {
        Play(1);
        Tap(3, 0);                                            // a press restarts the idle time
        // No hint at 4.5 seconds after the press, one present by 5.5 seconds, so the idle limit
        // falls between the two.
        Engine.Run(4.5f);
        Assert.DoesNotContain(Controller.EffectsLayer.Cast<Transform>(), t => t.name.StartsWith("vfx_zuhetishi"));
        Engine.Run(1f);
        Assert.Contains(Controller.EffectsLayer.Cast<Transform>(), t => t.name.StartsWith("vfx_zuhetishi"));
        // Quitting clears the state, both layers and the element map at once, with no frames run.
        GameScene.Execute("event Game3D_Quit_Game");
        Assert.Equal(GameStates.GameOver, Board.GameState);
        Assert.Equal(0, Controller.BricksLayer.childCount + Controller.FramesLayer.childCount);
        Assert.Empty(Board.elements);
    }

    [Fact]
    public void GuideLetsOnlyItsElementsTakeTaps()
    {
        Play(1, 1);
        Assert.True(GameScene.Find("Game3D/Mask").gameObject.activeSelf);
        Assert.True(At(0, 0).guideElement);
        Assert.False(At(3, 0).guideElement);
        // Guide step 0 on the guide element returns 2 and sets FingerPos to that brick's screen
        // point; guide 1 on (1, 0) returns 1, and an id with no guide returns 0.
        Assert.Equal(2, Controller.CheckGuideById(0, At(0, 0).transform));
        Assert.Equal(Camera.main.WorldToScreenPoint(At(0, 0).transform.position), IdiomModel.Instance.FingerPos);
        Assert.Equal(1, Controller.CheckGuideById(1, At(1, 0).transform));
        Assert.Equal(0, Controller.CheckGuideById(9, At(3, 1).transform));
        Element blue = At(1, 1);
        Tap(1, 1);                                            // not a guide element
        Engine.Run(1f);
        Assert.Same(blue, At(1, 1));
        Tap(0, 0);
        // The guided tap advances GuideStep at once; one second later the mask is hidden and
        // GuideInfo is null.
        Assert.Equal(1, IdiomModel.Instance.GuideStep);
        Engine.Run(1f);
        Assert.False(GameScene.Find("Game3D/Mask").gameObject.activeSelf);
        Assert.Null(Controller.GuideInfo);
    }

    // The rules the board rests on.

    [Fact]
    public void GroupSizeGivesTheShape()
    {
        Play(2);
        Assert.Equal(BrickShape.Sphere, ((Brick)At(0, 6)).Shape);   // 9 green
        Assert.Equal(BrickShape.Bomb, ((Brick)At(6, 5)).Shape);     // 8 red
        Assert.Equal(BrickShape.Missile, ((Brick)At(3, 6)).Shape);  // 5 yellow
        Assert.Equal(BrickShape.Basic, ((Brick)At(0, 0)).Shape);
        // Specials join each other's group whatever their colour, while a red ball stays out of
        // the red bricks' group.
        Assert.Equal(2, At(1, 2).Group.Count());                    // bomb + missile: specials group together
        Assert.Equal(1, At(4, 1).Group.Count());                    // the red ball is not in the red bricks' group
    }

    [Fact]
    public void AClearHurtsOnlyTheObstaclesItsFileNames()
    {
        Play(4);
        Element bulb = At(2, 1), brick = At(2, 0);
        Tap(1, 1);                                            // red (0,0) (1,0) (1,1): next to the bulb and to a blue brick
        // The red clear lowers the adjacent bulb to Hp 1 and swaps its sprite, but leaves the blue
        // brick at (2, 0) alone.
        Assert.Equal(1, bulb.Hp);
        Assert.Equal("Bulb_1", bulb.GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.Same(brick, At(2, 0));
        Board.HurtElements(new Set<Element> { bulb }, null);
        // A direct hit clears the bulb; its cell reads null until ReBuildData refills it.
        Assert.Null(At(2, 1));
        Assert.True(Board.IsTarget(70));
        Element doll = At(4, 3);
        Board.HurtElements(new Set<Element> { doll }, null);
        Assert.Equal("Doll_2", doll.GetComponentInChildren<SpriteRenderer>().sprite.name);
        // ReBuildData drops pieces into the cells emptied by direct hits and fills the tops; a tap
        // does this by itself, as TapClearsTheGroupPiecesFallAndGoalsCount shows.
        Board.ReBuildData();
        Engine.Run(3f);
        Assert.True(Settled());
    }

    [Fact]
    public void ChickenIsCollectedOnTheBottomRowAndCrayonsGoOneByOne()
    {
        Play(5);
        Element chicken = At(4, 3), crayon = At(1, 1);
        Assert.Same(chicken, At(5, 4));                        // 2x2 pieces fill four cells
        Assert.Same(crayon, At(2, 2));
        for (int i = 0; i < 3; i++)
        {
            // Clearing the two bottom cells under the chicken lowers it one row per pass. Three
            // passes of hurt, rebuild and run take it to the bottom row, where it is collected.
            Board.HurtElements(new Set<Element> { At(4, 0), At(5, 0) }, null);
            Board.ReBuildData();
            Engine.Run(1.5f);
        }
        Assert.DoesNotContain(chicken, Board.elements.Values);
        Assert.False(Board.IsTarget(40));
        Controller.tapElementColor = ElementColor.Unknow;      // a blast: a random crayon goes
        for (int i = 0; i < 3; i++)
        {
            Board.HurtElements(new Set<Element> { crayon }, null);
            Engine.Step();                                    // the crayon taken goes at the end of the frame
        }
        // Three hits leave Hp at 1, and a fourth removes the crayon.
        Assert.Equal(1, crayon.Hp);
        Board.HurtElements(new Set<Element> { crayon }, null);
        Assert.False(Board.IsTarget(140));
        Assert.DoesNotContain(crayon, Board.elements.Values);
    }

    [Fact]
    public void DogToyTakesTheTapColourThenClearsOnThatColour()
    {
        Play(6);
        Element toy = At(2, 1);
        Assert.Equal(ElementColor.Unknow, toy.Color);
        Tap(1, 1);                                            // red group next to the toy
        // The toy takes the tapped group's colour at the moment of the tap, sprite included.
        Assert.Equal(ElementColor.Red, toy.Color);
        Assert.Equal("DogToy_Red", toy.GetComponentInChildren<SpriteRenderer>().sprite.name);
        Engine.Run(3f);
        // The toy is cleared when hit with the tap colour set to the colour it took.
        Controller.tapElementColor = ElementColor.Red;
        Board.HurtElements(new Set<Element> { toy }, null);
        Assert.DoesNotContain(toy, Board.elements.Values);
        Assert.True(Board.IsTarget(110));
    }

    [Fact]
    public void PiecesFallAndNewBricksFillTheTops()
    {
        Play(1);
        Element[] column = Enumerable.Range(2, 4).Select(y => At(5, y)).ToArray();
        Board.HurtElements(new Set<Element> { At(5, 0), At(5, 1) }, null);
        Board.ReBuildData();
        // In the data the column drops two rows at once: the pieces from rows 2 to 5 now fill rows
        // 0 to 3.
        Assert.Equal(column, Enumerable.Range(0, 4).Select(y => At(5, y)));
        Assert.All(new[] { At(5, 4), At(5, 5) }, e => Assert.IsType<Brick>(e));
        // New bricks fill the top two cells in the data at once but still fall on screen; one
        // second later they rest at their cell positions.
        Assert.Equal(ElementStatus.Falling, At(5, 5).Status);
        Engine.Run(1f);
        Assert.True(Settled());
        Assert.Equal(Board.GetPosition(Board.CoordToId(5, 5), 1), At(5, 5).transform.position);
    }

    [Fact]
    public void CellsUnderAPieceThatCannotFallAreFilledToo()
    {
        Play(5);
        // The cells under the chicken stay empty in the data, yet after the rebuild they are
        // filled too and the board settles.
        Board.HurtElements(new Set<Element> { At(4, 0), At(4, 1) }, null);   // the chicken (4,3) stays: (5,2) holds it
        Board.ReBuildData();
        Engine.Run(1.5f);
        Assert.True(Settled());
    }
}
