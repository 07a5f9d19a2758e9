/*
 * Shows localized on/off labels for the music and sound toggles, set from the Saver flags at start
 * and refreshed after each button press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;

public class tryChangeTerm : MonoBehaviour {

	public Localize locSound;

	public Localize locMusic;

	void Start()
	{
		if (Saver.musicVolume)
		{
			locMusic.SetTerm("MenuTexts/music_on", null);
		}
		else
		{
			locMusic.SetTerm("MenuTexts/music_off", null);
		}


		if (Saver.soundVolume)
		{
			locSound.SetTerm("MenuTexts/sound_on", null);
		}
		else
		{
			locSound.SetTerm("MenuTexts/sound_off", null);
		}
	}

	public void changeTermMusic()
	{
		// Plays the click, then flips the flag through AudioManager and picks the term from the
		// returned new state.
		AudioPlayer.Instance.PlayButtons();

		if (AudioManager.Instance.SwitchMusicVolume())
		{
			locMusic.SetTerm("MenuTexts/music_on", null);

		}
		else
		{

			locMusic.SetTerm("MenuTexts/music_off", null);
		}
	}
	
	
	public void changeTermSound()
	{
		// Same order as the music toggle, applied to the sound flag.
		AudioPlayer.Instance.PlayButtons();
		
		if (AudioManager.Instance.SwitchSoundVolume())
		{
			locSound.SetTerm("MenuTexts/sound_on", null);

		}
		else
		{

			locSound.SetTerm("MenuTexts/sound_off", null);
		}
	}
}
