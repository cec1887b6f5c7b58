// Stand-in for DOTween's delegates and enums (DG.Tweening), only the members the game names.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    /// <summary>Accepted and ignored: the stand-in interpolates linearly.</summary>
    public enum Ease
    {
        InOutCubic
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum LoopType
    {
        Yoyo
    }

    /// <summary>Accepted; the stand-in's paths are straight segments.</summary>
    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }
}
