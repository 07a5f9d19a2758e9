using UnityEngine;

public class TrainingTimer : MonoBehaviour {

	public Vector3 LocalOffset;

	private Vector3 startPosition;
	private float t;

	// Use this for initialization
	void Start () {
		startPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(BattleController.instance != null) {
			// Fraction of training elapsed; with no BattleController, t keeps its last value.
			t = (Time.time - BattleController.instance.startTime) / BattleController.instance.TrainingDuration;
		}

		// Vector3.Lerp clamps t to 0..1, so the marker stops at startPosition + LocalOffset once
		// training time is up.
		transform.localPosition = Vector3.Lerp(startPosition, startPosition + LocalOffset, t);
	}
}
