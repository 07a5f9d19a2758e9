/*
 * Plays menu sound effects through one shared AudioSource: each Play method swaps the clip and
 * restarts playback, so a new effect cuts off the one before it. The first instance persists
 * across scenes and is reached through Instance.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {

	public static AudioPlayer Instance;
	
	private AudioSource audioSource;

	public AudioClip Coins;

	public AudioClip Applause;

	public AudioClip Сurtains;

	public AudioClip PlayerSelection;

	public AudioClip Buttons;

	public AudioClip WinSound;

	public AudioClip FailSound;
	
	private static bool created = false;

	void Awake () {
		if (!created)
		{
			DontDestroyOnLoad(gameObject);
			created = true;
			Instance = this;	
		}
	}

	void Start()
	{
		// audioSource is assigned here, so the Play methods depend on Start having run first.
		audioSource = GetComponent<AudioSource>();
	}
	
	public void PlayCoins()
	{
		// Coin sounds are skipped while a BattleController instance exists.
		if (BattleController.instance != null)
		{
			return;
		}
		
		audioSource.clip = Coins;
		audioSource.Play();
	}

	public void PlayButtons()
	{
		audioSource.clip = Buttons;
		audioSource.Play();


	}
	
	
	public void PlayApplause()
	{
		audioSource.clip = Applause;
		audioSource.Play();
	}
	

	public void PlayСurtains()
	{
		audioSource.clip = Сurtains;
		audioSource.Play();
	}

	public void PlayPlayerSelection()
	{
		audioSource.clip = PlayerSelection;
		audioSource.Play();
	}


	public void PlayWinSound()
	{
		audioSource.clip = WinSound;
		audioSource.Play();
	}

	
	public void PlayFailSound()
	{
		audioSource.clip = FailSound;
		audioSource.Play();
	}


}
