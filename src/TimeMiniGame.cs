/*
 * Spawns ToothPrefab after StartDelay and then every ToothCooldown, at a random x within XOffset
 * of StartPos, with no count limit. The static instance exposes this object and its
 * BattleController to the spawned items.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeMiniGame : MonoBehaviour
{
    public float TimeForOne;
    public GameObject ToothPrefab;
    public BattleController BC;
    public Vector3 StartPos;
    public float XOffset;
    public float ToothCooldown;
    public float StartDelay;
    int TotalTeeth;
    public int TeethNeeded;
    public int[] toothNeededRotation, toothTotalRotation;

    float lastToothTime;
    int teethCount;
    bool isEnded;

    public static TimeMiniGame instance;

    void Start()
    {
        instance = this;
        isEnded = false;

        teethCount = 0;
        lastToothTime = Time.time + StartDelay;
    }

    void Update()
    {
        if (!isEnded && Time.time > lastToothTime + ToothCooldown)
        {
            Instantiate(ToothPrefab, StartPos + (Vector3.right * Random.Range(-XOffset, XOffset)), Quaternion.identity);
            lastToothTime = Time.time;
            teethCount++;
        }
    }

    void AddTime()
    {
        BC.TrainingDuration++;
    }
}
