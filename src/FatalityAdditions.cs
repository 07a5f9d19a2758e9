using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed extras of a finishing move: after InitAndStart each object is switched on once, when its
/// time comes (as SoundAdditions plays its sounds).
/// </summary>
public class FatalityAdditions : MonoBehaviour
{
    [Serializable]
    public class ObjectInTime
    {
        public float ShowAt;
        [HideInInspector]
        public bool IsUsed;
        public GameObject Target;
    }

    public List<ObjectInTime> ObjectsToShow;

    float startTime;
    bool isStarted;

    void Update()
    {
        if (!isStarted) { return; }

        for (int i = 0; i < ObjectsToShow.Count; i++)
        {
            if (!ObjectsToShow[i].IsUsed && ObjectsToShow[i].ShowAt < Time.time - startTime)
            {
                ObjectsToShow[i].Target.SetActive(true);
                ObjectsToShow[i].IsUsed = true;
            }
        }
    }

    public void InitAndStart()
    {
        startTime = Time.time;
        isStarted = true;
    }
}
