/*
 * Plays battle announcer lines and punch sounds through one AudioSource; every Awake overwrites
 * Instance, so the most recently awakened object is used.
 */
using UnityEngine;

public class AudioPlayerBattle : MonoBehaviour {

	public static AudioPlayerBattle Instance;
    	
	private AudioSource audioSource;

	public AudioClip KO;

	public AudioClip FinishHim;

	public AudioClip Fatality;

	public AudioClip[] Rounds;

	public AudioClip[] Punches;

	private static bool created = false;

	void Awake () {
		Instance = this;
		audioSource = GetComponent<AudioSource>();
	}
	
	public void PlayKO()
	{
		audioSource.clip = KO;
		audioSource.Play();
	}

	public void PlayFinishHim()
	{
		audioSource.clip = FinishHim;
		audioSource.Play();
	}


	public void PlayFatality()
	{
		audioSource.clip = Fatality;
		audioSource.Play();
	}


	public void PlayRounds(int i)
	{
		// Indices past the end are ignored; with three Rounds clips, i of 3 plays nothing.
		if (i >= Rounds.Length)
			return;
		
		audioSource.clip = Rounds[i];
		audioSource.Play();
	}
	
	

	public void PlayPunches()
	{
		// Random.Range with int arguments excludes the upper bound, so any Punches clip can be
		// picked.
		audioSource.clip = Punches[Random.Range(0, Punches.Length)];
		audioSource.Play();
	}

}
