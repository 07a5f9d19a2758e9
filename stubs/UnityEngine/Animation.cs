// Stand-in for UnityEngine's Animator, legacy Animation and AnimationCurve (Unity isn't available here).
// No clips are sampled: an Animator keeps its state and parameters, an Animation keeps each state's
// time running at its speed in scaled game time, a curve interpolates its keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";

        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// The layer is ignored and the state is the name last given to Play, not one a controller
        /// reached as in Unity.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => bools[name] = true;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class AnimationState
    {
        public float length = 1f;
        public bool enabled;
        float baseTime, baseAt, rate = 1f;

        float Now => enabled ? baseTime + (Time.time - baseAt) * rate : baseTime;

        public float time
        {
            get => Mathf.Min(Now, length);
            set { baseTime = value; baseAt = Time.time; }
        }

        public float speed
        {
            get => rate;
            set { baseTime = Now; baseAt = Time.time; rate = value; }
        }

        internal void Start()
        {
            float t = Now;
            baseTime = t >= length ? 0f : t;
            baseAt = Time.time;
            enabled = true;
        }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string first;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name makes a new state here, so Play always returns true; Unity
                // returns null and false for a missing clip.
                if (!states.TryGetValue(name, out AnimationState s)) { states[name] = s = new AnimationState(); first ??= name; }
                return s;
            }
        }

        public bool Play() => Play(first ?? "default");

        public bool Play(string animation)
        {
            foreach (KeyValuePair<string, AnimationState> s in states) if (s.Key != animation) s.Value.enabled = false;
            this[animation].Start();
            return true;
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Keys are joined by straight lines, where Unity interpolates along each key's
                    // tangents.
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }
}
