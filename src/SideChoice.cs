/*
 * Runs the pre-battle screen: it picks the player's side, fills the versus screen with names,
 * flags and avatars, then fades out and loads the battle scene. With a random enemy, a coin
 * animation spins and Stop2 reads the side from the Animator state. Otherwise the player is placed
 * on the left at once. ShowVSScreen either plays the VS animation and schedules Fade and
 * LoadBattle, or, when requireInternet is set, starts FindOpponent. FindOpponent waits for a
 * network, cycles random opponents for five seconds, then hands off to WaitForLoad. WaitForLoad
 * holds until BattleInfo.IsFinished before the same fade and load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SideChoice : MonoBehaviour
{
    public bool isLeftSide, requireInternet;
    public GameObject VSScreen, NoInternetLeft, NoInternetRight, LookingForLeft, LookingForRight, BackButton;
    public Text LookingForTextLeft, LookingForTextRight;
    public Image LeftBoxer, RightBoxer;
    public Text PositionText, LeftName, RightName;
    public bool isTraining;
    public PvpNicks pvpNick;

    Animator anim;
    public Animation VS_Anim;
    public GameObject flagL, flagR;
    public Image flagImageL, flagImageR;

    void Start()
    {
        if (BattleInfo.instance.IsRandomEnemy)
        {
            // The coin starts on a random side, but the player's side is whichever coin state the
            // Animator is in when Stop2 runs.
            isLeftSide = Random.value < 0.5f;
            anim = GetComponent<Animator>();
            // CanSwitch stays true until Stop2 clears it.
            anim.SetBool("CanSwitch", true);
            if (isLeftSide)
            {
                anim.Play("CoinRoll_L");
            }
            else
            {
                anim.Play("CoinRoll_R");
            }
            // The coin slows in two steps: Speed 0.75 at 0.8 s, then Speed 0.5 at 1.1 s, when the
            // side is read. The VS screen follows at 2.6 s.
            Invoke("Stop1", 0.8f);
            Invoke("Stop2", 1.1f);
        }
        else
        {
            // Without a random enemy, no coin runs and isLeftSide is fixed to left.
            isLeftSide = true;
            ShowVSScreen();
        }
    }

    void Stop1()
    {
        anim.SetFloat("Speed", 0.75f);
    }

    void Stop2()
    {
        anim.SetFloat("Speed", 0.5f);
        anim.SetBool("CanSwitch", false);

        //Check side
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("CoinRoll_L"))
        {
            isLeftSide = true;
        }
        else
        {
            isLeftSide = false;
        }
        // Stop2 is scheduled only from the random-enemy branch of Start.
        if (BattleInfo.instance.IsRandomEnemy)
        {
            BattleInfo.instance.PlayerIsLeft = isLeftSide;
        }

        Invoke("ShowVSScreen", 1.5f);
    }

    public void ShowVSScreen()
    {
        // Training shows the player's base skin against the dummy and ignores BattleInfo sides and
        // nicks.
        if (isTraining)
        {
            LeftName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + Saver.baseSkinNum.ToString());
            RightName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/dummy");
            VSScreen.SetActive(true);
            LeftBoxer.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/avs_" + Saver.baseSkinNum.ToString() + ".png");
            RightBoxer.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/dummy.png");
        }
        else
        {
            if (BattleInfo.instance.PlayerIsLeft)
            {
                LeftName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + BattleInfo.instance.PlayerSkin.ToString());
                // Without a PvpNicks source, the opponent shows the character name for its skin.
                // With one, a random nick and flag are shown and stored in BattleInfo.EnemyNick.
                if (pvpNick == null) RightName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + BattleInfo.instance.EnemySkin.ToString());
                else
                {
                    BattleInfo.instance.EnemyNick = pvpNick.GetRandomNick();
                    RightName.text = BattleInfo.instance.EnemyNick.nick;
                    flagImageR.sprite = BattleInfo.instance.EnemyNick.flag;
                    flagR.SetActive(true);
                }
            }
            else
            {
                RightName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + BattleInfo.instance.PlayerSkin.ToString());
                if (pvpNick == null) LeftName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + BattleInfo.instance.EnemySkin.ToString());
                else
                {
                    BattleInfo.instance.EnemyNick = pvpNick.GetRandomNick();
                    LeftName.text = BattleInfo.instance.EnemyNick.nick;
                    flagImageL.sprite = BattleInfo.instance.EnemyNick.flag;
                    flagL.SetActive(true);
                }
            }

            // Mirrors the VS animation when the player is on the left. The sprites below are
            // assigned the same way for both sides: enemy skin to LeftBoxer, player skin to
            // RightBoxer.
            if (BattleInfo.instance.PlayerIsLeft)
            {
                VS_Anim.transform.localScale = new Vector3(-VS_Anim.transform.localScale.x, VS_Anim.transform.localScale.y, VS_Anim.transform.localScale.z);
            }

            VSScreen.SetActive(true);
            LeftBoxer.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/avs_" + BattleInfo.instance.EnemySkin.ToString() + ".png");
            RightBoxer.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/avs_" + BattleInfo.instance.PlayerSkin.ToString() + ".png");
        }

        GetComponent<SpriteRenderer>().enabled = false;
        PositionText.gameObject.SetActive(false);

        // Only the offline path plays VS_Anim here. It fades at 2.4 s and loads at 3 s.
        if (requireInternet)
        {
            StartCoroutine("FindOpponent");
        }
        else
        {
            VS_Anim.Play();
            Invoke("Fade", 2.4f);
            Invoke("LoadBattle", 3);
        }
    }

    IEnumerator FindOpponent()
    {
        NoInternetLeft.SetActive(false);
        NoInternetRight.SetActive(false);
        LookingForLeft.SetActive(false);
        LookingForRight.SetActive(false);

        // Polls once per frame while no network is reachable, showing the player's no-internet
        // panel and a back button.
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (isLeftSide) { NoInternetLeft.SetActive(true); }
            else { NoInternetRight.SetActive(true); }
            BackButton.SetActive(true);
            yield return null;
        }
        BackButton.SetActive(false);

        if (isLeftSide)
        {
            LookingForLeft.SetActive(true);
            NoInternetLeft.SetActive(false);
        }
        else
        {
            LookingForRight.SetActive(true);
            NoInternetRight.SetActive(false);
            // With the player on the right, the left flag is shown so the cycling opponent flags
            // below are visible.
            flagL.SetActive(true);
        }

        // Runs five one-second rounds. Each frame the player's panel shows a random number from
        // 1000 to 9998. After each round, a new random nick, flag and avatar are shown for the
        // opponent.
        int count = 5;
        while (count > 0)
        {
            float timer = 1;
            float startTime = Time.time;

            while (Time.time < startTime + timer)
            {
                if (isLeftSide)
                {
                    LookingForTextLeft.text = Random.Range(1000, 9999).ToString();
                }
                else
                {
                    LookingForTextRight.text = Random.Range(1000, 9999).ToString();
                }
                yield return null;
            }

            count--;

            // The int overload excludes the upper bound, so this yields a skin from 1 to
            // charsCount.
            int enemySkin = Random.Range(1, Saver.charsCount + 1);
            BattleInfo.instance.EnemyNick = pvpNick.GetRandomNick();
            if (isLeftSide)
            {
                flagImageR.sprite = BattleInfo.instance.EnemyNick.flag;
                RightName.text = BattleInfo.instance.EnemyNick.nick;
            }
            else
            {
                flagImageL.sprite = BattleInfo.instance.EnemyNick.flag;
                LeftName.text = BattleInfo.instance.EnemyNick.nick;
            }
            // Only LeftBoxer changes, matching ShowVSScreen, which puts the enemy avatar there on
            // either side.
            LeftBoxer.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/avs_" + enemySkin.ToString() + ".png");
        }

        // One last nick is drawn and kept, and the avatar settles on BattleInfo.EnemySkin instead
        // of the last random skin.
        BattleInfo.instance.EnemyNick = pvpNick.GetRandomNick();
        if (isLeftSide)
        {
            flagImageR.sprite = BattleInfo.instance.EnemyNick.flag;
            RightName.text = BattleInfo.instance.EnemyNick.nick;
        }
        else
        {
            flagImageL.sprite = BattleInfo.instance.EnemyNick.flag;
            LeftName.text = BattleInfo.instance.EnemyNick.nick;
        }
        LeftBoxer.sprite = AssetBundles_Manager.instance.avatarsVS.LoadAsset<Sprite>("Assets/InBundles/avatarVersus/avs_" + BattleInfo.instance.EnemySkin.ToString() + ".png");
        Saver.IsStartedPVP = true;
        StartCoroutine("WaitForLoad");
    }

    IEnumerator WaitForLoad()
    {
        // Checked once per frame until IsFinished is set.
        while (!BattleInfo.instance.IsFinished)
        {
            yield return null;
        }
        Invoke("Fade", 2.4f);
        Invoke("LoadBattle", 3);
    }

    void Fade()
    {
        BattleFade.instance.PlayCurtain();
    }

    void LoadBattle()
    {
        // Training always loads the Training scene. Otherwise Saver.isHotSeat chooses between the
        // hot-seat scene and the normal battle scene.
        if (isTraining)
        {
            SceneManager.LoadScene("Training");
            return;
        }

        if (Saver.isHotSeat)
        {
            SceneManager.LoadScene("BattleHotSeat");
        }
        else
        {
            SceneManager.LoadScene("Battle");
        }
    }
}
