/*
 * Plays the battle punch sounds once, when this object starts.
 */
using UnityEngine;

public class PrefatalityHitSound : MonoBehaviour 
{
	void Start () {
        AudioPlayerBattle.Instance.PlayPunches();
	}
}
