/*
 * Handles the pause menu and leaving a battle. Opening the menu freezes time, except during an
 * online PVP match. Leaving tears down the battle singletons and loads the MainMenu scene. In a
 * championship or online PVP, LoadMainMenu only shows a confirmation panel, and ResetChampionship
 * or ResetOnlinePVP does the exit and records a fail.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class PauseButton : MonoBehaviour
{
    public GameObject PauseMenu;
    public GameObject LeaveChampionshipUI;
    public GameObject LeaveOnlinePVP;

    public void ShowPauseMenu()
    {
        if (AudioPlayer.Instance!=null)
        {
            AudioPlayer.Instance.PlayButtons();
        }
        PauseMenu.SetActive(true);
        // In online PVP the menu opens without freezing time, so the battle keeps advancing
        // underneath it.
        if (!Saver.IsStartedPVP)
        {
            Time.timeScale = 0;
        }
    }

    public void ClosePauseMenu()
    {
        PauseMenu.SetActive(false);
        // Resumes time unconditionally, which changes nothing in PVP, where ShowPauseMenu never
        // set it to 0.
        Time.timeScale = 1;
    }

    public void ResetChampionship()
    {
        if (AudioPlayer.Instance)
        {
            AudioPlayer.Instance.PlayButtons();
        }
        // Saver.winFailStatus is static, so the fail result survives the scene load below.
        Saver.winFailStatus = WinFailStatus.Fail;
        // LoadScene does not reset timeScale, so a paused game must be resumed before leaving.
        Time.timeScale = 1;
        // Each battle singleton is destroyed only if it exists, so this works with any subset
        // present.
        if (UIBattle.instance!=null)
        {
            Destroy(UIBattle.instance.gameObject);
        }
        if (BattleInfo.instance != null)
        {
            // PreDestroy is called while the BattleInfo object is still alive, before Destroy
            // removes it.
            BattleInfo.instance.PreDestroy();
            Destroy(BattleInfo.instance.gameObject);
        }
        if (BoxerSpriteInfo.instance != null)
        {
            Destroy(BoxerSpriteInfo.instance.gameObject);
        }
        SceneManager.LoadScene("MainMenu");
    }

    public void ResetOnlinePVP()
    {
        if (AudioPlayer.Instance)
        {
            AudioPlayer.Instance.PlayButtons();
        }
        // Time scale is left alone because ShowPauseMenu never sets it to 0 while PVP is started.
        Saver.winFailStatus = WinFailStatus.Fail;
        if (UIBattle.instance != null)
        {
            Destroy(UIBattle.instance.gameObject);
        }
        if (BattleInfo.instance != null)
        {
            BattleInfo.instance.PreDestroy();
            Destroy(BattleInfo.instance.gameObject);
        }
        if (BoxerSpriteInfo.instance != null)
        {
            Destroy(BoxerSpriteInfo.instance.gameObject);
        }
        SceneManager.LoadScene("MainMenu");
    }

    public void CloseChampUI()
    {
        if (AudioPlayer.Instance)
        {
            AudioPlayer.Instance.PlayButtons();
        }
        // Hides the confirmation without resuming time, so the pause menu stays in effect.
        LeaveChampionshipUI.SetActive(false);
    }

    public void LoadMainMenu()
    {
        FirebaseAnalytics.LogEvent("Покинул_бой");
        if (AudioPlayer.Instance != null)
        {
            AudioPlayer.Instance.PlayButtons();
        }
        // Championship and PVP only open a confirmation panel here; the actual exit is done
        // elsewhere in this class.
        if (Saver.isChampionship)
        {
            LeaveChampionshipUI.SetActive(true);
        }
        else if (Saver.IsStartedPVP)
        {
            LeaveOnlinePVP.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            if (UIBattle.instance != null)
            {
                Destroy(UIBattle.instance.gameObject);
            }
            if (BattleInfo.instance != null)
            {
                BattleInfo.instance.PreDestroy();
                Destroy(BattleInfo.instance.gameObject);
            }
            if (BoxerSpriteInfo.instance != null)
            {
                Destroy(BoxerSpriteInfo.instance.gameObject);
            }
            // A plain exit records Nothing instead of Fail.
            Saver.winFailStatus = WinFailStatus.Nothing;
            SceneManager.LoadScene("MainMenu");
        }
    }
}
