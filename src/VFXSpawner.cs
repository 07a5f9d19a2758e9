/*
 * Spawns a blood or teeth effect at a point, turned to face the given direction, and destroys it
 * after two seconds. Other scripts reach this class through the static instance set in Start.
 */
using UnityEngine;

public class VFXSpawner : MonoBehaviour {
    public GameObject BloodPrefab;
    public GameObject TeethPrefab;

    public static VFXSpawner instance;
    void Start()
    {
        instance = this;
    }
	public void SpawnBlood(Vector2 position, Vector3 direction)
    {
        Destroy(Instantiate(BloodPrefab, position, Quaternion.LookRotation(direction.normalized)), 2);
    }
    public void SpawnTeeth(Vector2 position, Vector3 direction)
    {
        Destroy(Instantiate(TeethPrefab, position, Quaternion.LookRotation(direction.normalized)), 2);
    }
}
