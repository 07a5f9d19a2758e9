/*
 * Runs a tap-the-teeth mini game. After StartDelay it spawns up to TotalTeeth teeth, one per
 * ToothCooldown, at a random x around StartPos. Tapped teeth raise HitCount through the static
 * instance. The goal and the total come from arrays indexed by Saver.MinigameToothIndex, which
 * advances on each run. At the end it hides the UI panel's parent and tells
 * FatalityAnimationController whether the goal was met.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethMiniGame : MonoBehaviour
{
    public int HitCount;
    public int[] toothNeededRotation, toothTotalRotation;

    public GameObject ToothPrefab, ToothUIPrefab;
    public Transform UIPanel;
    public Vector3 StartPos;
    public float XOffset;
    public float ToothCooldown;
    public float StartDelay;
    public int TotalTeeth;
    public int TeethNeeded;

    float lastToothTime;
    int teethCount;
    List<GameObject> teeth = new List<GameObject>();
    bool isEnded;

    public static TeethMiniGame instance;

    void Start()
    {
        instance = this;
        isEnded = false;

        TeethNeeded = toothNeededRotation[Saver.MinigameToothIndex];
        TotalTeeth = toothTotalRotation[Saver.MinigameToothIndex];
        // The index wraps around: with arrays of length 3 it goes 0, 1, 2, 0. toothTotalRotation
        // must be at least as long as toothNeededRotation.
        Saver.MinigameToothIndex = (Saver.MinigameToothIndex + 1) % toothNeededRotation.Length;

        // On a first-time run no UI slots are built.
        if (!Saver.isFirstTime) { BuildUI(); }
        teethCount = 0;
        // The first tooth spawns ToothCooldown after StartDelay.
        lastToothTime = Time.time + StartDelay;
    }

    void Update()
    {
        if (!isEnded && teethCount < TotalTeeth && Time.time > lastToothTime + ToothCooldown)
        {
            teeth.Add(Instantiate(ToothPrefab, StartPos + (Vector3.right * Random.Range(-XOffset, XOffset)), Quaternion.identity));
            lastToothTime = Time.time;
            teethCount++;
        }

        // Ends on reaching the goal or once the last tooth has spawned and no tooth is left
        // falling.
        if (HitCount >= TeethNeeded || (teethCount >= TotalTeeth && teeth.TrueForAll(tooth => tooth == null)))
        {
            Final();
        }
    }

    public void BuildUI()
    {
        for (int i = 0; i < TeethNeeded; i++)
        {
            Instantiate(ToothUIPrefab, UIPanel);
        }
    }

    void Final()
    {
        if (!isEnded)
        {
            // isEnded lets the body run only once, so phase advances once per game.
            isEnded = true;

            UIPanel.parent.gameObject.SetActive(false);

            FatalityAnimationController.instance.IsFatality = HitCount >= TeethNeeded;
            FatalityAnimationController.instance.phase++;
            gameObject.SetActive(false);
        }
    }
}
