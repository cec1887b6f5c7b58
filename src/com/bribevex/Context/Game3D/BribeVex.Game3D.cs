using System;
using com.bribevex.Context.Event;
using com.bribevex.Utility;
using com.bribevex.Common;
using Object = UnityEngine.Object;

namespace com.bribevex.Context.Game3D
{
    #region Interface
    /// <summary>
    /// 可以点击
    /// </summary>
    public interface ITapAble {
        void OnTap();
    }
    
    /// <summary>
    /// 可以被掉落
    /// </summary>
    public interface IDropAble {
        /// <summary>
        /// isNew defaults to false, so implementers are called without it for pieces that are
        /// already on the board. Callers pass true only for newly spawned pieces.
        /// </summary>
        void DropTo(UnityEngine.Vector3 position, bool isNew = false);
    }
    #endregion
    
    #region Enum

    public enum GameStates {
    	None = 0,
        Normal = 1,
        FlashMoment = 2,
        GodMoment = 3,
        GameOver = 4,
    }

    /// <summary>
    /// Values from 2 onward are implicit and follow declaration order, so inserting a member shifts
    /// every later kind. Bubble restarts at 101, and Cage follows it as 102. These two match
    /// BubbleType's values, so the two enums can be cast into each other for those members only.
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Ignore and NotExist are negative so they never collide with a real kind or with Blank at
        /// 0.
        /// </summary>
        Ignore = -2,
        NotExist = -1,
        Blank = 0,          // 空白格子
        Brick = 1,          // 普通砖块（含技能方块）
        Balloon = 2,        // 气球
        TennisBall,
        Chicken,
        Box,
        MagicBox,
        Bulb,
        Jelly,
        Sheep,
        PoolTable,
        DogToy,
        TrojanHorse,
        Helicopter,
        ColorCrayon,
        Doll,
        SteelBox,
        WashingMachine,
        /// <summary>
        /// This member is named SugerBowl, while the sprite ids use SugarBowl. A name lookup
        /// between the two enums fails here.
        /// </summary>
        SugerBowl,
        Mussel,
        LampBelt,
        MissileHorizon,
        MissileVertical,
        Bomb,
        Sphere,
        Bubble=101,
        Cage
    }

    /// <summary>
    /// Because of [Flags], states are combined bitwise; for example, Combining | Falling is 5.
    /// Normal is 0 and therefore means no bits are set. It must be tested with equality, since
    /// HasFlag(Normal) is always true.
    /// </summary>
    [Flags]
    public enum ElementStatus {
        Normal = 0,
        Combining = 1,
        Replaced= 1 << 1,
        Falling = 1 << 2,
        UpdateTarget = 1 << 3,
    }

    /// <summary>
    /// The values start at 1, so default(MusselStatus), which is 0, is not a defined state.
    /// </summary>
    public enum MusselStatus {
        Close = 0x01,
        HalfOpen = 0x02,
        Open = 0x03
    }

    public enum RelativePosition {
        Left,
        Right,
        Up,
        Down,
    }
    #endregion

    #region BrickShape
    /// <summary>
    /// Basic is 0 and is the default. The order matches the sprite name suffixes Basic, Missile,
    /// Bomb and Sphere.
    /// </summary>
    public enum BrickShape
    {
        Basic,
        Missile,
        Bomb,
        Sphere
    }

    public enum BubbleType
    {
        NotExist =-1,
        Bubble = 101,
        Cage = 102
    }

    /// <summary>
    /// None is -1, so the real effects start at 0, from GodHammer to GodLastStep, which is 4. A
    /// zero-initialised field therefore reads as GodHammer, not None.
    /// </summary>
    public enum GodSkillEffect {
        None = -1,
        GodHammer,
        GodTruck,
        GodUFO,
        GodReorder,
        GodLastStep,
    }

    /// <summary>
    /// Random at -1 is a request for a colour to be chosen, not a colour itself. Basic is 0 and is
    /// the default. Real colours are 1 to 6. None is a skill's "any colour"; Unknow, declared after
    /// Basic so that 0 still prints "Basic", means no colour.
    /// </summary>
    public enum ElementColor
    {
        None = -2,
        Random = -1,
        Basic = 0,
        Unknow = 0,
        Red = 1,
        Yellow = 2,
        Blue = 3,
        Green = 4,
        Purple = 5,
        Orange = 6
    }

    #endregion

    #region Delegate
    public delegate void AfterCombine();
    #endregion
}
