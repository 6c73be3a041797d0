// Stand-in for the Spine runtime (namespace Spine): animation tracks whose entries report Complete after one second.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>A named animation. Every animation lasts one second here (there is no skeleton data).</summary>
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    /// <summary>One animation playing on a track.</summary>
    public class TrackEntry
    {
        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
        /// <summary>Seconds this entry has played.</summary>
        public float TrackTime { get; set; }

        /// <summary>Raised when the animation reaches its end: once for a non-looping entry, at the
        /// end of every loop for a looping one.</summary>
        public event AnimationState.TrackEntryDelegate Complete;

        internal void RaiseComplete()
        {
            if (Complete != null) Complete(this);
        }

        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    /// <summary>The tracks of one skeleton. Update(delta) advances them; a new animation on a track
    /// replaces its entry (the old one never completes).</summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(new Animation(animationName, 1f), loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void Update(float delta)
        {
            var indices = new List<int>(tracks.Keys);
            indices.Sort();
            foreach (int i in indices)
            {
                TrackEntry entry = GetCurrent(i);
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta;
                const float eps = 1e-4f;
                if (entry.Loop)
                {
                    // One Complete per loop boundary crossed this frame.
                    int loopsBefore = (int)Math.Floor((before + eps) / duration);
                    int loopsAfter = (int)Math.Floor((entry.TrackTime + eps) / duration);
                    for (int n = loopsBefore; n < loopsAfter && GetCurrent(i) == entry; n++)
                        entry.RaiseComplete();
                }
                else if (before < duration - eps && entry.TrackTime >= duration - eps)
                {
                    entry.RaiseComplete();
                }
            }
        }
    }
}
