// Stand-in for the Spine 2.x runtime: animation states that advance by frame time and fire Start, Event and Complete.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Event
    {
        readonly string name;
        public Event(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public class Skeleton
    {
        public bool flipX;
        public void SetToSetupPose() { }
    }

    public class TrackEntry
    {
        internal string name;
        internal bool loop;
        internal float time, length;
        internal SkeletonDataAsset.Animation data;
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event StartEndDelegate Start;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly SkeletonDataAsset data;
        internal TrackEntry current;
        public AnimationState(SkeletonDataAsset data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var a = data != null ? data.Find(animationName) : null;
            current = new TrackEntry { name = animationName, loop = loop, data = a, length = a != null ? a.length : 1f };
            Start?.Invoke(this, trackIndex);
            return current;
        }

        // Advances the animation: events whose time is passed fire, then Complete at each end of the animation.
        // A non-looping animation that ended at the previous update leaves its track, as in Spine 2.x.
        public void Update(float delta)
        {
            var e = current;
            if (e == null) return;
            if (!e.loop && e.time >= e.length) { current = null; return; }
            float last = e.time, now = last + delta;
            e.time = now;
            int lastLoop = (int)(last / e.length), nowLoop = (int)(now / e.length);
            if (e.data != null)
                for (int loop = lastLoop; loop <= nowLoop && (e.loop || loop == 0); loop++)
                    foreach (var ev in e.data.events)
                    {
                        float t = loop * e.length + ev.Value;
                        if (t >= last && t < now && current == e) Event?.Invoke(this, 0, new Event(ev.Key));
                    }
            if (current != e) return;
            if (e.loop) { for (int i = lastLoop; i < nowLoop && current == e; i++) Complete?.Invoke(this, 0, i + 1); }
            else if (now >= e.length) Complete?.Invoke(this, 0, 1);
        }

        public override string ToString() { return current == null ? "<none>" : current.name; }
    }
}

namespace Spine.Unity { internal static class Namespace { } }

// Placeholder for the missing skeleton art: per animation, a length and its events, empty unless the host fills them.
public class SkeletonDataAsset : ScriptableObject
{
    public class Animation { public float length; public List<KeyValuePair<string, float>> events = new List<KeyValuePair<string, float>>(); }
    public readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

    public SkeletonDataAsset Add(string animation, float length, params (string name, float time)[] events)
    {
        var a = new Animation { length = length };
        foreach (var ev in events) a.events.Add(new KeyValuePair<string, float>(ev.name, ev.time));
        animations[animation] = a;
        return this;
    }
    internal Animation Find(string name) { return animations.TryGetValue(name, out var a) ? a : null; }
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public string initialSkinName;
    public float timeScale = 1f;
    public Spine.AnimationState state;
    public Spine.Skeleton skeleton;

    public string AnimationName { get { return state == null || state.current == null ? null : state.current.name; } }

    void Awake() { Reset(); }

    // Rebuilds the skeleton and its animation state (subscriptions made before are lost, as in Spine).
    public void Reset()
    {
        skeleton = new Spine.Skeleton();
        state = new Spine.AnimationState(skeletonDataAsset);
    }

    void Update() { if (state != null) state.Update(Time.deltaTime * timeScale); }
}
