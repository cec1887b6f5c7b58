// Stand-in for the Spine runtime's TrackEntry (Spine): one playing animation.
namespace Spine
{
    /// <summary>
    /// An animation on a track; ToString gives the animation's name, as in Spine.
    /// </summary>
    public class TrackEntry
    {
        private readonly string animationName;

        public TrackEntry(string animationName) => this.animationName = animationName;

        public override string ToString() => animationName;
    }
}
