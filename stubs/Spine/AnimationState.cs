// Stand-in for the Spine runtime's AnimationState (Spine): keeps the animation set on each track.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// The animations of a skeleton, one per track: SetAnimation replaces the track's entry and
    /// GetCurrent returns it (null for an empty track).
    /// </summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(animationName);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            tracks.TryGetValue(trackIndex, out TrackEntry entry);
            return entry;
        }
    }
}
