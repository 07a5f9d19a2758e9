/*
 * Keeps one manager alive across scene loads and flips the music and sound flags in Saver,
 * returning each new value.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour {

	public AudioMixer MasterMixer;

	public static AudioManager Instance;
	
	private static bool created = false;

	void Awake () {
		// Only the first instance becomes Instance and persists; later ones leave it unchanged.
		if (!created)
		{
			DontDestroyOnLoad(this.gameObject);
			created = true;
			Instance = this;
		}
	}

	void Start()
	{
		var s = Saver.soundVolume;
		var m = Saver.musicVolume;
	}

	public bool SwitchMusicVolume()
	{
		Saver.musicVolume = !Saver.musicVolume;
		
		return Saver.musicVolume;
		
	}
	
	
	public bool SwitchSoundVolume()
	{
		Saver.soundVolume = !Saver.soundVolume;
		
		return Saver.soundVolume;

	}
}
