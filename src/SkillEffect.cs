/// <summary>
/// The skill a special piece (or a combination of adjacent ones) fires; the value is the index of
/// its prefab in Utils.SkillGo. Combinations come first (0-5), single pieces after them (6-9).
/// </summary>
public enum SkillEffect
{
    None = -1,
    DoubleSphere = 0,
    SphereBomb = 1,
    SphereMissile = 2,
    DoubleBomb = 3,
    BombMissile = 4,
    DoubleMissile = 5,
    Sphere = 6,
    Bomb = 7,
    MissileHorizontal = 8,
    MissileVertical = 9,
}
