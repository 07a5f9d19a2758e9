/*
 * Plays a timeline of one-shot sounds. PreloadSounds loads each distinct SoundName once from
 * Resources/FatalitySounds, and after InitAndStart each entry fires once its PlayAt time has
 * passed. PreloadSounds must run before InitAndStart, since Update looks up clips in the tables
 * PreloadSounds fills.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AudioInTime
{
    public float PlayAt;
    [HideInInspector]
    public bool IsUsed;
    public string SoundName;
}

public class SoundAdditions : MonoBehaviour 
{
    public float GlobalOffset;
    public List<AudioInTime> SoundsToPlay;

    AudioSource thisAudioSource;
    List<AudioClip> allClips;
    Dictionary<string, int> nameToIndex;
    float startTime;
    bool isStarted;

    void Awake()
    {
        thisAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (!isStarted) { return; }

        for (int i = 0; i < SoundsToPlay.Count; i++)
        {
            // GlobalOffset moves the whole timeline earlier: PlayAt 1.0 with GlobalOffset 0.5
            // plays once 0.5 s have elapsed.
            if (!SoundsToPlay[i].IsUsed && SoundsToPlay[i].PlayAt < Time.time - startTime + GlobalOffset)
            {
                // Each sound gets a temporary object with its own AudioSource on this source's
                // mixer group. The object is destroyed 0.05 s after the clip ends.
                GameObject custom = new GameObject();
                custom.name = "Custom one shot";
                AudioSource asrc = custom.AddComponent<AudioSource>();
                asrc.outputAudioMixerGroup = thisAudioSource.outputAudioMixerGroup;
                asrc.PlayOneShot(allClips[nameToIndex[SoundsToPlay[i].SoundName]]);
                Destroy(custom, allClips[nameToIndex[SoundsToPlay[i].SoundName]].length + 0.05f);

                SoundsToPlay[i].IsUsed = true;
            }
        }
    }

    public void PreloadSounds()
    {
        nameToIndex = new Dictionary<string, int>();
        allClips = new List<AudioClip>();

        for (int i = 0; i < SoundsToPlay.Count; i++)
        {
            if (!nameToIndex.ContainsKey(SoundsToPlay[i].SoundName))
            {
                nameToIndex.Add(SoundsToPlay[i].SoundName, allClips.Count);
                allClips.Add(Resources.Load<AudioClip>("FatalitySounds/" + SoundsToPlay[i].SoundName));
            }
        }
    }

    public void InitAndStart()
    {
        startTime = Time.time;
        isStarted = true;
    }
}
