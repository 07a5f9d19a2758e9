// Stand-in for UnityEngine's AudioSource, AudioClip and UnityEngine.Audio's AudioMixer (Unity isn't available here).
// Nothing is heard: a source only keeps track of what plays and until when (scaled game time).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float seconds = 1f;

        public float length => seconds;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, seconds = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public AudioMixerGroup outputAudioMixerGroup;
        float playEnd = float.NegativeInfinity, oneShotEnd = float.NegativeInfinity;
        bool looping;

        public bool isPlaying => looping || Time.time < playEnd || Time.time < oneShotEnd;

        public void Play()
        {
            looping = loop && clip != null;
            playEnd = clip != null ? Time.time + clip.length : float.NegativeInfinity;
        }

        public void PlayOneShot(AudioClip shot)
        {
            if (shot != null) oneShotEnd = Mathf.Max(oneShotEnd, Time.time + shot.length);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true returned; Unity returns false for a name that isn't an
            // exposed parameter.
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
