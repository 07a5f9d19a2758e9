/*
 * Button handler that plays the click sound and loads the MainMenu scene, clearing the
 * NewAchievement flag first when it is called from the Achievements scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class LoadMainScene : MonoBehaviour
{
    public void LoadMainMenu()
    {
       AudioPlayer.Instance.PlayButtons();
       if(SceneManager.GetActiveScene().name == "Achievements")
       {
           if(PlayerPrefs.HasKey("NewAchievement"))
                PlayerPrefs.DeleteKey("NewAchievement"); 
       }
        SceneManager.LoadScene("MainMenu");
    }
}
