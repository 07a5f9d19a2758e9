// Stand-in for the DragonBones runtime's UnityArmatureComponent and its animation (DragonBones; not
// available here). Clips are timed by the stand-in engine's frame loop (EngineHost.Tickers, scaled
// time): a clip lasts what the data says, else one second; playTimes 0 loops forever.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        private static readonly List<UnityArmatureComponent> tracked = new List<UnityArmatureComponent>();

        [NonSerialized] internal ArmatureData armatureData;
        private ArmatureAnimation _animation;
        private int _sortingOrder;

        public ArmatureAnimation animation
        {
            get { return _animation ?? (_animation = new ArmatureAnimation { armature = this }); }
        }

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set
            {
                _sortingOrder = value;
            }
        }

        // Keeps each slot's own mesh (the real runtime may otherwise merge them into one).
        public void CloseCombineMeshs() { }

        private void OnEnable() { Track(); }

        internal void Track()
        {
            if (!tracked.Contains(this)) tracked.Add(this);
            EngineHost.Tickers -= Tick;
            EngineHost.Tickers += Tick;
        }

        internal (float duration, int playTimes) Clip(string name)
        {
            return armatureData != null && name != null && armatureData.clips.TryGetValue(name, out var c) ? c : (1f, 1);
        }

        private static void Tick(float deltaTime)
        {
            foreach (UnityArmatureComponent c in tracked.ToArray())
            {
                if (c == null) tracked.Remove(c);
                else if (c.isActiveAndEnabled) c.animation.Advance(deltaTime);
            }
        }
    }

    [Serializable]
    public class ArmatureAnimation
    {
        internal UnityArmatureComponent armature;
        public float timeScale = 1f;
        private string current;
        private float time, duration;
        private int playTimes;
        private bool playing, completed;

        // playTimes -1 takes the clip's own count from the data, 0 loops forever.
        public void Play(string animationName, int playTimes = -1)
        {
            var clip = armature.Clip(animationName);
            current = animationName;
            duration = clip.duration;
            this.playTimes = playTimes < 0 ? clip.playTimes : playTimes;
            time = 0;
            playing = true;
            completed = false;
            armature.Track();
        }

        public void Stop(string animationName)
        {
            if (animationName == null || animationName == current) playing = false;
        }

        public bool isCompleted { get { return completed; } }

        internal void Advance(float deltaTime)
        {
            if (!playing) return;
            time += deltaTime * timeScale;
            if (playTimes > 0 && time >= duration * playTimes)
            {
                time = duration * playTimes;
                playing = false;
                completed = true;
            }
        }
    }
}
