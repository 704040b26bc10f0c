// Stand-in for the Unity engine's legacy Animation, AnimationState, AnimationClip, AnimationEvent and WrapMode: blank clips whose time runs and whose events call the object's scripts.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public class AnimationState
    {
        public string name;
        public int layer;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        internal AnimationClip clip;

        public float length { get { return clip.length; } }

        // Nothing is skinned, so the mixing transform has no effect.
        public void AddMixingTransform(Transform mix) { }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode;

        readonly List<AnimationState> _states = new List<AnimationState>();
        readonly List<int> _syncedLayers = new List<int>();

        public AnimationState this[string name]
        {
            get { return _states.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return _states.Exists(s => s.enabled); }
        }

        public IEnumerator GetEnumerator()
        {
            return _states.GetEnumerator();
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.enabled;
        }

        // Plays the default clip.
        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        // A state that is already playing goes on from where it is; one that is not starts at 0.
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState other in _states)
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
                    StopState(other);
            StartState(state);
            state.weight = 1f;
            return true;
        }

        // The fade is instant.
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            Play(animation, mode);
        }

        // The weight is set at once; other states go on playing.
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            AnimationState state = this[animation];
            if (state == null) return;
            if (targetWeight > 0) StartState(state);
            state.weight = targetWeight;
        }

        // The states of a synced layer keep the same normalized time.
        public void SyncLayer(int layer)
        {
            if (!_syncedLayers.Contains(layer)) _syncedLayers.Add(layer);
        }

        static void StartState(AnimationState state)
        {
            if (state.enabled) return;
            state.enabled = true;
            state.time = 0;
        }

        static void StopState(AnimationState state)
        {
            state.enabled = false;
            state.time = 0;
        }

        internal override void OnEngineFrame()
        {
            float deltaTime = Time.deltaTime;
            AnimationState[] states = _states.ToArray();
            foreach (int layer in _syncedLayers)
                SyncStates(states, layer, deltaTime);
            foreach (AnimationState state in states)
                if (state.enabled && !_syncedLayers.Contains(state.layer))
                    Advance(state, state.time + state.speed * deltaTime);
        }

        // The heaviest playing state leads; all move by the weighted mean of their normalized speeds.
        void SyncStates(AnimationState[] states, int layer, float deltaTime)
        {
            AnimationState leader = null;
            float totalWeight = 0, normalizedStep = 0;
            foreach (AnimationState state in states)
            {
                if (!state.enabled || state.layer != layer || state.length <= 0) continue;
                if (leader == null || state.weight > leader.weight) leader = state;
                totalWeight += state.weight;
                normalizedStep += state.weight * state.speed / state.length * deltaTime;
            }
            if (leader == null) return;
            float normalizedTime = leader.time / leader.length;
            if (totalWeight > 0) normalizedStep /= totalWeight;
            foreach (AnimationState state in states)
            {
                if (!state.enabled || state.layer != layer) continue;
                if (state.length <= 0) { Advance(state, state.time + state.speed * deltaTime); continue; }
                state.time = normalizedTime * state.length;
                Advance(state, (normalizedTime + normalizedStep) * state.length);
            }
        }

        // Moves the state to newTime, calling the clip's events passed on the way; a Once clip stops at its end, a Loop clip wraps.
        void Advance(AnimationState state, float newTime)
        {
            float oldTime = state.time;
            float length = state.length;
            WrapMode mode = state.wrapMode == WrapMode.Default ? wrapMode : state.wrapMode;
            bool loops = mode == WrapMode.Loop && length > 0;
            bool ends = !loops && (newTime >= length || newTime < 0);
            if (ends) newTime = System.Math.Clamp(newTime, 0, length);
            state.time = newTime;
            if (state.weight > 0)
                foreach (AnimationEvent evt in state.clip.events.ToArray())
                {
                    if (!loops) { if (Passed(evt.time, oldTime, newTime, ends)) Send(evt); continue; }
                    // Each loop has its own copy of the event.
                    float low = System.MathF.Min(oldTime, newTime), high = System.MathF.Max(oldTime, newTime);
                    for (float t = evt.time + System.MathF.Floor((low - evt.time) / length) * length; t <= high; t += length)
                        if (Passed(t, oldTime, newTime, false)) Send(evt);
                }
            if (ends) StopState(state);
            else if (loops) state.time = newTime - System.MathF.Floor(newTime / length) * length;
        }

        // From the old time (included) toward the new one (included only where the clip ends).
        static bool Passed(float t, float from, float to, bool ends)
        {
            if (from < to) return t >= from && (t < to || ends && t == to);
            if (from > to) return t <= from && (t > to || ends && t == to);
            return false;
        }

        // Calls the method of that name on each script of this object, private ones too, with the event's parameter if it takes one.
        void Send(AnimationEvent evt)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethod(evt.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[0];
                if (parameters.Length == 1)
                {
                    System.Type type = parameters[0].ParameterType;
                    object arg = type == typeof(int) ? (object)evt.intParameter : type == typeof(float) ? (object)evt.floatParameter : evt.stringParameter;
                    args = new object[] { arg };
                }
                try { method.Invoke(script, args); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            }
        }
    }
}
