/*
 * Lists the game's sounds: music, menu cues, piece clears and hurts, skill effects and praise
 * calls. Values count up from 0 in the listed order, so inserting a member shifts every later
 * value.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Sound ids played through AudioManager.
    /// </summary>
    public enum AudioId
    {
        Bgm,
        Button,
        Fail,
        GameWinUI,
        Truntable,
        BrickDestroy,
        Combine,
        BubbleDestroy,
        BulbDestroy,
        BulbHurt,
        CageDestroy,
        ChickenDestroy,
        ColorCrayonDestroy,
        ColorCrayonHurt,
        DogToyDestroy,
        DogToyHurt,
        DollDestroy,
        DollHurt,
        /// <summary>
        /// These share SkillEffect's names but not its values: Bomb is 18 here and 7 there.
        /// </summary>
        Bomb,
        BombMissile,
        DoubleBomb,
        DoubleMissile,
        DoubleSphere,
        MissileHorizontal,
        MissileVertical,
        Sphere,
        SphereBomb,
        SphereMissile,
        GodReorder,
        LastStep,
        Nice,
        Lovely,
        Amazing,
        Awsome
    }
}
