/*
 * Tests special pieces on the 3D board with the helpers imported from Game3DTests, stepping the
 * engine between actions and then checking Board.elements, the effects layer and any
 * SkillCollider. Tapping fires a lone special, or a combined one when specials touch. Tapping a
 * shaped brick group merges it into a special. Game3D_GodSkillState events arm each god skill
 * before a tap, including undoing the last move, and a scripted event turns bricks into specials
 * before a game. The rule tests read the combination table from Group.GetExplodeEffect and count
 * the cells each skill clears when fired through Controller.SkillTrigger. They also check which
 * elements SkillCollider.CanHurt lets a colour ball or a bomb strike.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using UnityEngine;
using Wintellect.PowerCollections;
using Xunit;
using static Game3DTests;

/// <summary>Special pieces and their combinations, god skills, pre-game items.</summary>
[Collection("Engine")]
public class SkillTests
{
    /// <summary>
    /// Enumerating a Transform yields only its direct children, so effects nested deeper are not
    /// found.
    /// </summary>
    static bool Has(Transform layer, string prefix) => layer.Cast<Transform>().Any(t => t.name.StartsWith(prefix));

    /// <summary>
    /// These are the sorted colours of plain bricks only. A reorder that just moves bricks keeps
    /// this array equal.
    /// </summary>
    static int[] Colours() => Board.elements.Values.Where(e => e is Brick && !(e is ExplodeAbleElement)).Select(e => (int)e.Color).OrderBy(c => c).ToArray();

    [Fact]
    public void TappingASpecialFiresItsSkillAloneOrCombined()
    {
        Play(2);
        Element bomb = At(5, 0), hit = At(6, 1);
        Tap(5, 0);                                            // the lone bomb: 3x3, which holds the red ball (4,1)
        Assert.True(Has(Controller.EffectsLayer, "Skill7"));
        // The bomb leaves the board at once, but the piece it hits goes only after one more engine
        // step.
        Assert.DoesNotContain(bomb, Board.elements.Values);
        Engine.Step();
        Assert.DoesNotContain(hit, Board.elements.Values);
        Engine.Run(5f);
        Assert.True(Settled());
        Assert.Equal(GameStates.Normal, Board.GameState);
        // Once the skill has played out, no SkillCollider is left under the controller.
        Assert.Null(Controller.GetComponentInChildren<SkillCollider>());

        Play(2);
        Tap(1, 2);                                            // bomb (1,2) next to the vertical missile (1,1)
        Engine.Run(0.3f);
        SkillCollider skill = Controller.GetComponentInChildren<SkillCollider>();
        Assert.Equal(SkillEffect.BombMissile, skill.skill);
        // The missile at (1,1) is used up by the combination, so that cell no longer holds a
        // special.
        Assert.False(At(1, 1) is ExplodeAbleElement);
        Engine.Run(0.3f);
        Assert.True(Has(Controller.EffectsLayer, "vfx_tishizi_lovely"));
        Engine.Run(5f);
        Assert.True(Settled());
    }

    [Fact]
    public void ShapedBrickMergesItsGroupIntoTheSpecial()
    {
        Play(2);
        // Listening starts before the tap so the mission event is not missed.
        List<ArrayList> mission = Heard(EventName.Game_Idiom_Normal_Mission_FinishEvent);
        Element[] reds = At(4, 2).Group.Members.ToArray();
        Tap(4, 2);                                            // one of the 8 red bricks: bomb shape
        // The mask tests only the Combining bit, so other status flags on the neighbour don't
        // matter.
        Assert.Equal(ElementStatus.Combining, At(5, 2).Status & ElementStatus.Combining);
        Engine.Run(0.5f);
        Assert.Equal(ElementType.Bomb, At(4, 2).GetElementType());
        // Single also proves the merge raises exactly one mission event.
        Assert.Equal(new object[] { MissionType.CombineBrick, BrickShape.Bomb }, mission.Single().ToArray());
        Engine.Run(2f);
        Assert.True(Settled());
        // reds was taken before the tap, so it includes the brick at (4,2) that the new bomb
        // replaced.
        Assert.All(reds, e => Assert.DoesNotContain(e, Board.elements.Values));
    }

    [Fact]
    public void GodSkillsHitTheirCellsAndUndoTheLastMove()
    {
        Play(4);
        // Both lists are captured before any skill is armed, so they count every trigger and end
        // event from here on.
        List<ArrayList> end = Heard(EventName.Game3D_GodSkillEnd), fired = Heard(EventName.Game3D_GodSkillTrigger);
        Element bulb = At(2, 1);
        GameScene.Execute("event Game3D_GodSkillState true 0");  // hammer
        Tap(2, 1);
        Engine.Run(2f);
        // One hammer hit leaves the bulb with Hp 1, and fires exactly one trigger event.
        Assert.Equal(1, bulb.Hp);
        Assert.Single(fired);

        // Row 0 is taken as six cells wide, x from 0 to 5.
        Element[] row = Enumerable.Range(0, 6).Select(x => At(x, 0)).ToArray();
        GameScene.Execute("event Game3D_GodSkillState true 1");  // truck
        Tap(0, 0);
        Engine.Run(3f);
        Assert.All(row, e => Assert.DoesNotContain(e, Board.elements.Values));
        Assert.True(Settled());

        Element[] column = Enumerable.Range(0, 6).Select(y => At(5, y)).ToArray();
        GameScene.Execute("event Game3D_GodSkillState true 2");  // UFO
        Tap(5, 0);
        Engine.Run(7f);
        Assert.All(column, e => Assert.DoesNotContain(e, Board.elements.Values));
        Assert.True(Settled());

        int[] colours = Colours();
        GameScene.Execute("event Game3D_GodSkillState true 3");  // reorder
        Tap(0, 0);
        Engine.Run(1f);
        Assert.Equal(colours, Colours());
        Assert.Equal(GameStates.Normal, Board.GameState);

        // With no move made, the undo skill ends at once: one end event, and no GodSkill4 object
        // is spawned.
        GameScene.Execute("event Game3D_GodSkillState true 4");  // last step, no move made yet
        Tap(0, 0);
        Assert.Single(end);
        Assert.Null(Controller.root.Find("GodSkill4(Clone)"));
        GameScene.Execute("event Game3D_GodSkillState false 0");  // disarmed
        // This snapshot keys each cell to its type, colour and Hp, so the undo must restore every
        // cell, not just the count.
        var before = Board.elements.ToDictionary(c => c.Key, c => (c.Value.GetElementType(), c.Value.Color, c.Value.Hp));
        Vector2 group = Board.IdToCoord(Board.elements.Values.First(e => e is Brick && e.CanEliminate()).Id);
        Tap((int)group.x, (int)group.y);                     // a move
        Engine.Run(3f);
        // A move costs one step, 20 to 19, and the undo gives it back.
        Assert.Equal(19, IdiomModel.Instance.StepLeft);
        GameScene.Execute("event Game3D_GodSkillState true 4");
        Tap(3, 3);
        Engine.Run(3f);
        Assert.Equal(before, Board.elements.ToDictionary(c => c.Key, c => (c.Value.GetElementType(), c.Value.Color, c.Value.Hp)));
        Assert.Equal(20, IdiomModel.Instance.StepLeft);
        Assert.False(Board.CheckResetFromLast());
        Assert.Equal(GameStates.Normal, Board.GameState);
    }

    [Fact]
    public void PreGameItemsTurnBricksIntoSpecials()
    {
        Play(1);
        List<ArrayList> medal = Heard(EventName.Medal_UpdateMission);
        // The event turns three bricks into a horizontal missile, a bomb and a colour ball.
        GameScene.Execute("event Game3D_ReplaceBrickWithItem true,true,true 0 0");
        Engine.Run(2f);
        Element[] specials = Board.elements.Values.OfType<ExplodeAbleElement>().ToArray();
        // The specials are sorted by enum value, so the check ignores which bricks were chosen.
        Assert.Equal(new[] { ElementType.MissileHorizon, ElementType.Bomb, ElementType.Sphere }, specials.Select(e => e.GetElementType()).OrderBy(t => t));
        Assert.Equal(MissionType.Use_Item_Before_Game, medal.Single()[0]);
        Assert.True(Settled());
        // Once settled, each special sits exactly at its board position.
        Assert.All(specials, s => Assert.Equal(Board.GetPosition(s), s.transform.position));
    }

    // The rules.

    [Fact]
    public void EachPairOfSpecialsGivesItsCombination()
    {
        Play(1);
        // Colour balls are made blue so their colour shows up in the result; the other pieces take
        // a random colour.
        Element Make(ElementType type, int x) => type == ElementType.Sphere
            ? ElementFactory.CreateSphere(x, ElementColor.Blue, Vector3.zero, Controller.root, false)
            : ElementFactory.Create(type, x, ElementColor.Random, 0);
        // Each piece gets id i, and the result is a two-entry array: the skill, then the colour as
        // ints.
        int[] Effect(params ElementType[] kinds)
        {
            var group = new Group();
            for (int i = 0; i < kinds.Length; i++) group.Add(Make(kinds[i], i));
            return group.GetExplodeEffect<ExplodeAbleElement>();
        }
        const ElementType S = ElementType.Sphere, B = ElementType.Bomb, H = ElementType.MissileHorizon, V = ElementType.MissileVertical;
        int none = (int)ElementColor.None, blue = (int)ElementColor.Blue;
        // Only pairs containing exactly one ball carry the ball's colour. Two balls, and every
        // pair without a ball, give None.
        Assert.Equal(new[] { (int)SkillEffect.DoubleSphere, none }, Effect(S, S));
        Assert.Equal(new[] { (int)SkillEffect.SphereBomb, blue }, Effect(S, B));
        // Order doesn't matter: a missile before a ball still gives SphereMissile.
        Assert.Equal(new[] { (int)SkillEffect.SphereMissile, blue }, Effect(V, S));
        Assert.Equal(new[] { (int)SkillEffect.DoubleBomb, none }, Effect(B, B));
        Assert.Equal(new[] { (int)SkillEffect.BombMissile, none }, Effect(H, B));
        Assert.Equal(new[] { (int)SkillEffect.DoubleMissile, none }, Effect(H, V));
        Assert.Equal(new[] { (int)SkillEffect.Sphere, blue }, Effect(S));
        Assert.Equal(new[] { (int)SkillEffect.Bomb, none }, Effect(B));
        Assert.Equal(new[] { (int)SkillEffect.MissileHorizontal, none }, Effect(H));
        Assert.Equal(new[] { (int)SkillEffect.MissileVertical, none }, Effect(V));
        Assert.Equal(new[] { (int)SkillEffect.MissileVertical, none }, Board.GetExplodeEffectAt<ExplodeAbleElement>(0));
    }

    [Theory]
    [InlineData(SkillEffect.Bomb, 9)]
    [InlineData(SkillEffect.MissileHorizontal, 6)]
    [InlineData(SkillEffect.MissileVertical, 6)]
    [InlineData(SkillEffect.DoubleBomb, 25)]
    [InlineData(SkillEffect.BombMissile, 27)]
    [InlineData(SkillEffect.DoubleMissile, 11)]
    [InlineData(SkillEffect.DoubleSphere, 36)]
    public void EachSkillCoversItsCells(SkillEffect skill, int cells)
    {
        Play(1);
        // The skill fires at the centre of cell (2,2) with no colour, and the counts below assume
        // a 6x6 board.
        Controller.SkillTrigger((int)skill, Board.GetPosition(Board.CoordToId(2, 2), 1), ElementColor.None);
        Engine.Step();
        Engine.Step();
        // Cleared cells are null entries. Bomb 9 is 3x3, a missile 6 is one line, DoubleBomb 25 is
        // 5x5, DoubleMissile 11 is 6+6-1, BombMissile 27 is three rows and three columns, 18+18-9,
        // and DoubleSphere 36 is the whole board.
        Assert.Equal(cells, Board.elements.Values.Count(e => e == null));
        Engine.Run(3f);
        Assert.True(Settled());
    }

    [Fact]
    public void ColourBallWithABombTurnsTheGoalBricksOfItsColourIntoBombs()
    {
        Play(1);
        // most keeps the peak number of specials seen over the 300 steps.
        int reds = Board.elements.Values.Count(e => e.Color == ElementColor.Red), most = 0;   // red is a goal
        Controller.SkillTrigger((int)SkillEffect.SphereBomb, Vector3.zero, ElementColor.Red);
        for (int i = 0; i < 300; i++)
        {
            Engine.Step();
            most = System.Math.Max(most, Board.elements.Values.Count(e => e is ExplodeAbleElement));
        }
        // A peak equal to the red count means every red brick was a bomb at the same time.
        Assert.Equal(reds, most);
        Assert.True(Settled());
    }

    [Fact]
    public void ColourBallStrikesItsColourAndCanHurtFollowsTheSkill()
    {
        Play(1);
        Element[] blue = Board.elements.Values.Where(e => e.Color == ElementColor.Blue).ToArray();
        Controller.SkillTrigger((int)SkillEffect.Sphere, Vector3.zero, ElementColor.Blue);
        Engine.Run(5f);
        Assert.All(blue, e => Assert.DoesNotContain(e, Board.elements.Values));
        Assert.True(Settled());

        Play(3);
        Element shielded = At(0, 0);                             // a red brick under a bubble
        Controller.SkillTrigger((int)SkillEffect.Sphere, Vector3.zero, ElementColor.Red);
        Engine.Run(5f);
        // The brick survives and the bubble is gone, so the strike spent itself on the bubble.
        Assert.Same(shielded, At(0, 0));                         // struck once: the bubble takes it
        Assert.False(Board._bubbles.ContainsKey(shielded.Id));

        Play(4);
        // A standalone collider on a new GameObject lets CanHurt be asked directly, outside any
        // firing.
        var collider = new GameObject("Skill").AddComponent<SkillCollider>();
        collider.skill = SkillEffect.Sphere;
        collider.Color = ElementColor.Red;
        Assert.True(collider.CanHurt(At(0, 0)));                 // red brick
        Assert.False(collider.CanHurt(At(0, 1)));                // blue brick
        Assert.False(collider.CanHurt(At(2, 1)));                // bulb
        Element bomb = ElementFactory.Create(ElementType.Bomb, 4, ElementColor.Random, 0);
        Assert.All(new[] { ElementColor.Red, ElementColor.Orange, ElementColor.Yellow, ElementColor.Green, ElementColor.Blue, ElementColor.Purple },
            c => { collider.Color = c; Assert.False(collider.CanHurt(bomb)); });   // no ball strikes a bomb
        collider.skill = SkillEffect.Bomb;
        collider.Color = ElementColor.None;
        // A bomb with no colour matches a blue brick and can hurt the bulb, but not a cage piece.
        Assert.True(collider.MatchedColor(At(0, 1)));
        Assert.True(collider.CanHurt(At(2, 1)));
        Element cage = ElementFactory.Create(ElementType.Cage, 3, ElementColor.Basic, 0);
        Assert.False(collider.CanHurt(cage));
        Assert.True(At(3, 0).HaveCage());
    }
}
