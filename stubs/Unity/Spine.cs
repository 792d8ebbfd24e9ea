// 替身：Spine 运行时（Spine、Spine.Unity）——只记住每条轨道上设的动画
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
        public float TimeScale = 1, TrackTime, AnimationEnd = 1;
    }

    public class AnimationState
    {
        public readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public TrackEntry SetAnimation(int track, string name, bool loop)
        {
            return tracks[track] = new TrackEntry { Animation = name, Loop = loop };
        }
        /// <summary>
        /// Replaces the track's entry at once and ignores delay, whereas Spine queues the animation
        /// to play after the current one.
        /// </summary>
        public TrackEntry AddAnimation(int track, string name, bool loop, float delay)
        {
            return tracks[track] = new TrackEntry { Animation = name, Loop = loop };
        }
        public TrackEntry ClearTrack(int track)
        {
            tracks.Remove(track);
            return null;
        }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute { }

    public class SkeletonDataAsset : ScriptableObject { }

    public class SkeletonAnimation : Behaviour
    {
        public Spine.AnimationState AnimationState = new Spine.AnimationState();
        internal override void OnCloned() { AnimationState = new Spine.AnimationState(); }
    }

    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public string initialSkinName = "default";
        public void Initialize(bool overwrite) { }
    }
}
