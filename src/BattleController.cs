using System.IO;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The battle scene's controller. Awake sets the fight up from BattleInfo (sides, skins, AI, HP,
/// arena); Update ends it on a knockout, records the result and loads the finishing-move scene. In
/// training (isTraining) the right side is a dummy that stands up again, until TrainingDuration runs
/// out and the game goes back to the main menu.
/// </summary>
public class BattleController : MonoBehaviour
{
    public static BattleController instance;

    public BoxerController LeftBoxer, RightBoxer;
    public Transform FloorPosition;
    public UnityArmatureComponent TutorialAnimation;
    public bool isTraining;
    public float maxHP = 100;
    public float TrainingDuration = 30;

    public float L_BoxerHP, R_BoxerHP, startTime;
    public bool IsLeftHit, IsRightHit, IsLeftPlayer, IsRightPlayer, IsHotSeat, IsTutorial;
    public int LeftBoxerSkin, RightBoxerSkin;

    // Time to watch the knockout before the curtain, and the curtain before the scene load.
    const float KnockoutPause = 1.5f, CurtainTime = 0.7f;
    int background, missesAtStart;
    bool isEnded;

    void Awake()
    {
        instance = this;
        BattleInfo info = BattleInfo.instance;

        // In training the player is always on the left, facing the dummy.
        bool playerLeft = info.PlayerIsLeft || isTraining;
        IsHotSeat = Saver.isHotSeat && !isTraining;
        IsTutorial = Saver.isFirstTime;
        IsLeftPlayer = IsHotSeat || playerLeft;
        IsRightPlayer = IsHotSeat || !playerLeft;
        LeftBoxerSkin = playerLeft ? info.PlayerSkin : info.EnemySkin;
        RightBoxerSkin = playerLeft ? info.EnemySkin : info.PlayerSkin;
        SetSide(LeftBoxer, IsLeftPlayer);
        SetSide(RightBoxer, IsRightPlayer);

        L_BoxerHP = maxHP;
        R_BoxerHP = maxHP;
        startTime = Time.time;
        if (isTraining)
        {
            Saver.DummiesDestroyed = 0;
        }
        if (BattleStats.instance != null)
        {
            BattleStats.instance.ResetBattleStats();
            missesAtStart = BattleStats.instance.MissCount;
        }

        background = info.IsBackgroundDefined ? info.BackgroundNumber : info.GetNextBackgroundNumber();
        info.BackgroundNumber = background;
        if (info.Background != null)
        {
            info.Background.Unload(false);
        }
        info.Background = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "background/fon" + (background + 1)));
    }

    /// <summary>
    /// A player's fists follow the pointer; any other side is the AI, except the training dummy,
    /// which does not punch back.
    /// </summary>
    void SetSide(BoxerController boxer, bool isPlayer)
    {
        boxer.IsAI = !isPlayer && !isTraining;
        boxer.LFistDraggable.IsPlayer = isPlayer;
        boxer.RFistDraggable.IsPlayer = isPlayer;
    }

    void Update()
    {
        if (isEnded)
        {
            return;
        }

        if (isTraining)
        {
            if (R_BoxerHP <= 0)
            {
                DummyDown();
            }
            if (Time.time - startTime > TrainingDuration)
            {
                EndTraining();
            }
        }
        // FistCollision treats HP not above 0 as a knockout, so 0 ends the fight too.
        else if (L_BoxerHP <= 0 || R_BoxerHP <= 0)
        {
            EndFight(R_BoxerHP <= 0);
        }
    }

    void DummyDown()
    {
        Saver.DummiesDestroyed++;
        if (BattleStats.instance != null)
        {
            BattleStats.instance.UpdateAchievement(AchievementEnum.TrainingDummies);
        }
        R_BoxerHP = maxHP;
        foreach (GameObject part in new[] { RightBoxer.BodyCollider, RightBoxer.HeadCollider })
        {
            BodyHit hit = part != null ? part.GetComponent<BodyHit>() : null;
            if (hit != null)
            {
                hit.Reset();
            }
        }
    }

    void EndTraining()
    {
        isEnded = true;
        StopFighters();
        Saver.winFailStatus = WinFailStatus.Training;
        Curtain();
        Invoke("LoadMainMenu", CurtainTime);
    }

    void EndFight(bool leftWon)
    {
        isEnded = true;
        StopFighters();
        BoxerController winner = leftWon ? LeftBoxer : RightBoxer;
        BoxerController loser = leftWon ? RightBoxer : LeftBoxer;

        // Hot seat has no single player, so it records nothing and leaves the status at Nothing.
        if (!IsHotSeat)
        {
            bool playerWon = leftWon == IsLeftPlayer;
            int enemySkin = IsLeftPlayer ? RightBoxerSkin : LeftBoxerSkin;
            Saver.winFailStatus = playerWon ? WinFailStatus.Win : WinFailStatus.Fail;
            if (playerWon)
            {
                Saver.SetDefeatedChar(enemySkin);
                Saver.SetWinnerArena(background);
                CountWinAchievements();
            }
            else
            {
                // Saver keeps in charWinner the fighters that defeated the player.
                Saver.SetWinnerChar(enemySkin);
            }
        }

        BoxerSpriteInfo info = BoxerSpriteInfo.instance != null ? BoxerSpriteInfo.instance : new GameObject("BoxerSpriteInfo").AddComponent<BoxerSpriteInfo>();
        info.R_SkinNumber = leftWon ? LeftBoxerSkin : RightBoxerSkin;
        info.L_SkinNumber = leftWon ? RightBoxerSkin : LeftBoxerSkin;
        info.R_Nose = winner.NoseDamage;
        info.R_R_Eye = winner.R_EyeDamage;
        info.R_L_Eye = winner.L_EyeDamage;
        info.R_Mouth = winner.MouthDamage;
        info.R_Body_Damage = winner.BodyDamage;
        info.L_Nose = loser.NoseDamage;
        info.L_R_Eye = loser.R_EyeDamage;
        info.L_L_Eye = loser.L_EyeDamage;
        info.L_Mouth = loser.MouthDamage;
        info.L_Body_Damage = loser.BodyDamage;
        // "Player" is the side holding BattleInfo.PlayerSkin (in hot seat, the left one).
        info.IsPlayerWon = leftWon == BattleInfo.instance.PlayerIsLeft;
        info.PlayerIsLeft = BattleInfo.instance.PlayerIsLeft;
        info.IsHotSeat = IsHotSeat;
        info.Background = background;

        // The overlay (pause button, panels) goes on into the finishing-move scene, whose EndScene
        // destroys it.
        if (UIBattle.instance != null)
        {
            DontDestroyOnLoad(UIBattle.instance.gameObject);
        }
        Invoke("Curtain", KnockoutPause);
        Invoke("LoadFatality", KnockoutPause + CurtainTime);
    }

    /// <summary>
    /// Per-fight achievements of a won fight: no misses, no HP lost (Invulnerable), or won with
    /// under a quarter of the HP left (Unbreakable). The tutorial fight doesn't count.
    /// </summary>
    void CountWinAchievements()
    {
        if (IsTutorial || BattleStats.instance == null)
        {
            return;
        }
        float playerHP = IsLeftPlayer ? L_BoxerHP : R_BoxerHP;
        if (BattleStats.instance.MissCount == missesAtStart)
        {
            BattleStats.instance.UpdateAchievement(AchievementEnum.NoMisses);
        }
        if (playerHP >= maxHP)
        {
            BattleStats.instance.UpdateAchievement(AchievementEnum.Invulnerable);
        }
        else if (playerHP < maxHP * 0.25f)
        {
            BattleStats.instance.UpdateAchievement(AchievementEnum.Unbreakable);
        }
    }

    /// <summary>
    /// No new punches once the fight is over: the AI stops and the player's drags are ignored.
    /// </summary>
    void StopFighters()
    {
        foreach (BoxerController boxer in new[] { LeftBoxer, RightBoxer })
        {
            boxer.IsAI = false;
            boxer.LFistDraggable.IsPlayer = false;
            boxer.RFistDraggable.IsPlayer = false;
        }
    }

    void Curtain()
    {
        if (BattleFade.instance != null)
        {
            BattleFade.instance.PlayCurtain();
        }
    }

    void LoadFatality()
    {
        SceneManager.LoadScene("Fatality");
    }

    void LoadMainMenu()
    {
        if (UIBattle.instance != null)
        {
            Destroy(UIBattle.instance.gameObject);
        }
        if (BattleInfo.instance != null)
        {
            BattleInfo.instance.PreDestroy();
            Destroy(BattleInfo.instance.gameObject);
        }
        SceneManager.LoadScene("MainMenu");
    }
}
