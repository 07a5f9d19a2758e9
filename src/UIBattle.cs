/*
 * Sets up the battle HUD canvas. In a PvP match it shows the enemy's nick and flag, moves the name
 * panel to the mirrored side when the player isn't on the left, and shows the settings icon
 * instead of the pause icon. Update assigns the camera tagged MainCamera whenever the canvas has
 * none.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIBattle : MonoBehaviour
{
    public Canvas thisCanvas;
    public static UIBattle instance;
    public PvpNicks PvpNick;
    public GameObject PvpName;
    public Text NickName;
    public Image flag;
    public GameObject pauseIm;
    public GameObject settingsIm;
    public I2.Loc.Localize settingsTerm;
    private void Start()
    {
        if (Saver.IsStartedPVP)
        {
            PvpName.SetActive(true);
            // Negating x mirrors the panel around world x = 0.
            if (!BattleInfo.instance.PlayerIsLeft) PvpName.transform.position = new Vector3(-PvpName.transform.position.x, PvpName.transform.position.y, PvpName.transform.position.z);
            PvpNicks.NickResult nr = BattleInfo.instance.EnemyNick;
            NickName.text = nr.nick;
            flag.sprite = nr.flag;
            pauseIm.SetActive(false);
            settingsIm.SetActive(true);
            settingsTerm.SetTerm("MenuTexts/sets");
        }
        thisCanvas = GetComponent<Canvas>();
        instance = this;
    }

    private void Update()
    {
        if (thisCanvas.worldCamera == null)
        {
            thisCanvas.worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        }
    }
}
