// Stand-in for the Spine runtime (spine-csharp and spine-unity), a renderer: nothing is drawn. Skeleton
// data is art and is missing here, so a SkeletonDataAsset only lists its animations by name, each with a
// duration and the events it fires; AnimationState plays them on tracks, raising Event and Complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public float Time { get; private set; }
        public EventData Data { get; private set; }
    }

    public class Animation
    {
        public string name;
        public float duration;
        public Event[] events;

        public Animation(string name, float duration, params Event[] events)
        {
            this.name = name;
            this.duration = duration;
            this.events = events;
        }
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        public float timeScale = 1;
        public float trackTime;
        public int trackIndex;
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        readonly Spine.Unity.SkeletonDataAsset data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public AnimationState(Spine.Unity.SkeletonDataAsset data)
        {
            this.data = data;
        }

        /// <summary>The entry playing on each track, null where a track is empty.</summary>
        public List<TrackEntry> Tracks
        {
            get { return tracks; }
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = data == null ? null : Array.Find(data.animations, a => a.name == animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            var entry = new TrackEntry { animation = animation, loop = loop, trackIndex = trackIndex };
            tracks[trackIndex] = entry;
            return entry;
        }

        // Advances each track by delta times its timeScale, raising the events it passes and Complete at the
        // end of each loop (once for an animation that does not loop).
        public void Update(float delta)
        {
            foreach (var entry in tracks.ToArray())
            {
                if (entry == null)
                {
                    continue;
                }
                float last = entry.trackTime, now = last + delta * entry.timeScale, duration = entry.animation.duration;
                entry.trackTime = now;
                int lastLoop = entry.loop ? (int)(now / duration) : 0;
                for (int loop = (int)(last / duration); loop <= lastLoop; loop++)
                {
                    foreach (var e in entry.animation.events)
                    {
                        float at = loop * duration + e.Time;
                        if (at > last && at <= now && tracks[entry.trackIndex] == entry && Event != null)
                        {
                            Event(entry, e);
                        }
                    }
                    float end = (loop + 1) * duration;
                    if (end > last && end <= now && tracks[entry.trackIndex] == entry && Complete != null)
                    {
                        Complete(entry);
                    }
                }
            }
        }
    }

    public class Skeleton
    {
        public float a = 1;
        public string skin;

        public void SetSkin(string skinName)
        {
            skin = skinName;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        public Spine.Animation[] animations;

        public SkeletonDataAsset(params Spine.Animation[] animations)
        {
            this.animations = animations;
        }
    }

    /// <summary>What SkeletonAnimation and SkeletonGraphic share here: one state and skeleton each, a copy gets its own.</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        Spine.AnimationState _state;
        Skeleton _skeleton;

        public Spine.AnimationState state
        {
            get { return _state ?? (_state = new Spine.AnimationState(skeletonDataAsset)); }
        }

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        public Skeleton skeleton
        {
            get { return _skeleton ?? (_skeleton = new Skeleton()); }
        }

        public Skeleton Skeleton
        {
            get { return skeleton; }
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
    }

    public class SkeletonGraphic : SkeletonRenderer
    {
    }
}
