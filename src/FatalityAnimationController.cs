/*
 * Runs the end-of-fight sequence as a state machine that checks each frame. Start builds the
 * background, the shared pre-finish armature and the winner's finishing-move armature. It then
 * uses the battle flags to decide whether the finish will play, and starts one of three random
 * opening animations. Update advances the public phase counter each time the pre-finish animation
 * completes, then plays the finishing move with a curve-driven zoom, and when that ends either
 * shows the video panel or calls EndScene. EndScene removes the battle singletons and starts a
 * fade; 0.7 seconds later it goes through CheckForVideoADS or straight to LoadNextScene, which
 * restores time scale and loads the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts.Extensions;

public class FatalityAnimationController : MonoBehaviour
{
    /// <summary>
    /// Asked through CanShow once the finishing move has completed; when it returns true the panel
    /// is shown instead of ending the scene.
    /// </summary>
    [SerializeField]
    private VideoController vc;
    /// <summary>
    /// Activated only when the finishing move completes on a non-first-time run and vc.CanShow
    /// returns true.
    /// </summary>
    [SerializeField]
    private GameObject panel;

    /// <summary>
    /// Both are reassigned in InitArmatures to armatures built at runtime, so any inspector values
    /// are replaced.
    /// </summary>
    public UnityArmatureComponent PreFatalityAnimator, FatalityAnimator;
    /// <summary>
    /// Each of the four pre-finish addon arrays is indexed by PrefatalityVariance - 1, so each
    /// needs at least three entries, one per opening variant.
    /// </summary>
    public FatalityAdditions[] PreFatalityStartAddon;
    public FatalityAdditions[] PreFatalityIdleAddon;
    public FatalityAdditions[] PreFatalityEnd1Addon;
    public FatalityAdditions[] PreFatalityEnd2Addon;
    /// <summary>
    /// Set in phase 3 to the winner's entry of FatalityAddsArray, at index R_SkinNumber - 1, and
    /// destroyed once the finishing move completes.
    /// </summary>
    public FatalityAdditions FatalityAddons;
    public FatalityAdditions[] FatalityAddsArray;
    /// <summary>
    /// Children are indexed by R_SkinNumber - 1; every use checks childCount first, so a skin
    /// without a child simply gets no extra sounds.
    /// </summary>
    public Transform SoundAdds;
    public GameObject Minigame;
    public GameObject MinigameUI;
    /// <summary>
    /// Maps normalised zoom time (elapsed divided by ZoomOutDuration) to the interpolation factor
    /// used by the zoom block in Update.
    /// </summary>
    public AnimationCurve ScaleCurve;
    public Vector3 ArmatureScale;
    /// <summary>
    /// The zoom ends at the start scale times FatalityScaleMultiplier; the extra armature for skins
    /// 47 and 49 is built at ArmatureScale times this multiplier, so it matches the zoomed size.
    /// </summary>
    public float FatalityScaleMultiplier, ZoomOutDuration;
    private Vector3 zoomStartFatalityScale, zoomStartBackgroundScale, zoomStartFon1;
    private float zoomOutStartTime;
    private bool IsZoomingOut;
    public GameObject HastaLaVistaPrefab;

    /// <summary>
    /// Read at phase 2: true plays the finishing move, false plays the alternate ending and
    /// schedules EndScene.
    /// </summary>
    public bool IsFatality;
    /// <summary>
    /// Steps of the ending: 0 opening, 1 idle loop, 2 choose ending, 3 start finishing move, 4
    /// finishing move playing, 5 done, and 12 for the alternate ending. Nothing in this class moves
    /// it out of 1.
    /// </summary>
    public int phase;
    public Transform FloorTransform, BackgroundTransform;
    public List<GameObject> Backgrounds;
    public Animation FatalityRound;
    public GameObject BodySprite, BodyAddsInstance;
    public CameraShaker cameraShaker;
    private bool recordFlag = true;

    private bool flipSkins;

    private TeethMiniGame minigameScript;
    private GameObject tutorialTooth;
    public GameObject TutorialAnimation;


    /// <summary>
    /// One of 1, 2 or 3, picked once in Start. It selects the animation-name prefix and the addon
    /// array entry for every pre-finish step.
    /// </summary>
    private int PrefatalityVariance;

    /// <summary>
    /// Assigned in Start; a later instance overwrites it.
    /// </summary>
    public static FatalityAnimationController instance;

    void Start()
    {
        instance = this;
        phase = 0;
        // Random.Range with int arguments excludes the upper bound, so this yields 1, 2 or 3.
        PrefatalityVariance = UnityEngine.Random.Range(1, 4);

        // Must run first, because it builds the armatures that the Play call below and Update rely
        // on.
        InitArmatures(BoxerSpriteInfo.instance.R_SkinNumber);
        // The child index is the one-based skin number minus one; skin 5, for example, needs at
        // least 5 children.
        if (SoundAdds.childCount > (BoxerSpriteInfo.instance.R_SkinNumber - 1))
        {
            SoundAdds.GetChild(BoxerSpriteInfo.instance.R_SkinNumber - 1).GetComponent<SoundAdditions>().PreloadSounds();
        }

        // Skipping still plays the opening animation; phase 3 makes Update start the finishing
        // move as soon as that opening completes.
        if (BoxerSpriteInfo.instance.SkipToFatality)
        {
            phase = 3;
            IsFatality = true;
            Minigame.SetActive(false);
            MinigameUI.SetActive(false);
        }

        // These checks run in order and later ones win: a hot-seat game always ends with the
        // finishing move even if the player lost, while a loss outside hot seat cancels the one
        // set by SkipToFatality and plays the ending from the start.
        if (!BoxerSpriteInfo.instance.IsPlayerWon)
        {
            Minigame.SetActive(false);
            MinigameUI.SetActive(false);
            IsFatality = false;
            if (!BoxerSpriteInfo.instance.IsHotSeat) { phase = 0; }
        }

        if (BoxerSpriteInfo.instance.IsHotSeat)
        {
            Minigame.SetActive(false);
            MinigameUI.SetActive(false);
            IsFatality = true;
        }

        // Tutorial path: sets up the minigame before building its UI, then schedules the tooth
        // demonstration one second later.
        if (Saver.isFirstTime)
        {
            minigameScript = Minigame.GetComponent<TeethMiniGame>();
            minigameScript.StartDelay = 4;
            minigameScript.TeethNeeded = 3;
            minigameScript.TotalTeeth = 999;
            minigameScript.BuildUI();

            Invoke("SpawnTutorialTeeth", 1f);
        }

        // A play count of 1 runs the animation once, so isCompleted becomes true afterwards, which
        // is what Update polls.
        PreFatalityAnimator.animation.Play(PrefatalityVariance.ToString() + "fatalitystart", 1);
        PreFatalityStartAddon[PrefatalityVariance - 1].InitAndStart();

        AudioPlayerBattle.Instance.PlayFinishHim();
    }

    void Update()
    {
        // Each case is entered only on a frame where the current pre-finish animation has
        // finished, so every phase lasts one full animation.
        if (PreFatalityAnimator.animation.isCompleted)
        {
            switch (phase)
            {
                case 0:
                {
                    PreFatalityAnimator.animation.Play(PrefatalityVariance.ToString() + "fatalitymidl", 1);
                    PreFatalityIdleAddon[PrefatalityVariance - 1].InitAndStart();
                    phase += 1;
                    // A loss or a hot-seat game plays the idle once and then goes straight to
                    // phase 2 instead of looping.
                    if (!BoxerSpriteInfo.instance.IsPlayerWon || Saver.isHotSeat)
                    {
                        phase += 1;
                    }
                    break;
                }
                case 1:
                {
                    // Replays the idle each time it finishes, looping until phase is changed from
                    // outside this class.
                    PreFatalityAnimator.animation.Play(PrefatalityVariance.ToString() + "fatalitymidl", 1);
                    PreFatalityIdleAddon[PrefatalityVariance - 1].InitAndStart();
                    break;
                }
                case 2:
                {
                    // The choice made here is final: the true path waits in phase 3 for end1 to
                    // finish, and the false path leaves the state machine.
                    if (IsFatality)
                    {
                        phase += 1;
                        PreFatalityAnimator.animation.Play(PrefatalityVariance.ToString() + "fatalityend1", 1);
                        PreFatalityEnd1Addon[PrefatalityVariance - 1].InitAndStart();

                        // Stats and the achievement are recorded only for a single-player win that
                        // is not the first-time run.
                        if (BoxerSpriteInfo.instance.IsPlayerWon && !Saver.isHotSeat && !Saver.isFirstTime)
                        {
                            BattleStats.instance.ShowPanel((int)StatisticsEnum.fatality);
                            BattleStats.instance.UpdateAchievement(AchievementEnum.Fatality);
                            BattleStats.instance.hasFatality = true;
                        }
                    }
                    else
                    {
                        // Adding 10 gives 12, which no case handles, so later completions fall
                        // into default while EndScene waits its two seconds.
                        phase += 10;
                        PreFatalityAnimator.animation.Play(PrefatalityVariance.ToString() + "fatalityend2", 1);
                        PreFatalityEnd2Addon[PrefatalityVariance - 1].InitAndStart();
                        Invoke("EndScene", 2);
                    }
                    break;
                }
                // Reached after end1 completes, or right after the opening when SkipToFatality set
                // phase to 3 in Start.
                case 3:
                {
                    PreFatalityAnimator.gameObject.SetActive(false);
                    // Records the start time and scales for the zoom block below, which runs every
                    // frame from now until ZoomOutDuration has passed.
                    zoomOutStartTime = Time.time;
                    zoomStartFatalityScale = FatalityAnimator.transform.localScale;
                    zoomStartBackgroundScale = BackgroundTransform.localScale;
                    IsZoomingOut = true;
                    FatalityAnimator.gameObject.SetActive(true);
                    FatalityAnimator.animation.Play("fatality", 1);

                    // FatalityAddsArray needs an entry for every skin number in use, at index
                    // R_SkinNumber - 1.
                    FatalityAddons = FatalityAddsArray[BoxerSpriteInfo.instance.R_SkinNumber - 1];
                    FatalityAddons.gameObject.SetActive(true);
                    FatalityAddons.InitAndStart();
                    

                    if (SoundAdds.childCount > (BoxerSpriteInfo.instance.R_SkinNumber - 1))
                    {
                        SoundAdds.GetChild(BoxerSpriteInfo.instance.R_SkinNumber - 1).GetComponent<SoundAdditions>().InitAndStart();
                    }

                    // Skins 47 and 49 get a second armature from the same winner's bundle, placed
                    // at the floor height. It plays once, with one of two animations chosen by the
                    // same side test that mirrors the armatures in InitArmatures.
                    if (BoxerSpriteInfo.instance.R_SkinNumber == 49 || BoxerSpriteInfo.instance.R_SkinNumber == 47)
                    {
                        AssetBundle adds;
                        if (BoxerSpriteInfo.instance.IsPlayerWon)
                        {
                            adds = BattleInfo.instance.PlayerSkinAdds;
                        }
                        else
                        {
                            adds = BattleInfo.instance.EnemySkinAdds;
                        }

                        UnityDragonBonesData TrickyConfig = adds.LoadAsset<UnityDragonBonesData>("Assets/InBundles/boxer" + BoxerSpriteInfo.instance.R_SkinNumber.ToString() + "/BMfatalityF" + BoxerSpriteInfo.instance.R_SkinNumber.ToString() + "bake_Data.asset");
                        TrickyConfig.textureAtlas = adds.LoadAsset<DragonBonesAtlas>("Assets/InBundles/boxer" + BoxerSpriteInfo.instance.R_SkinNumber.ToString() + "/atlasAsset.asset").thisAtlases;
                        UnityFactory.factory.LoadData(TrickyConfig, false, 0.01f, 1);
                        UnityArmatureComponent Tricky = UnityFactory.factory.BuildArmatureComponent("fatality", string.Empty, string.Empty, string.Empty, null, false);
                        Tricky.CloseCombineMeshs();
                        AnimatedBoxerSpriteSetup TrickySetup = Tricky.gameObject.AddComponent<AnimatedBoxerSpriteSetup>();
                        TrickySetup.FloorPosition = FloorTransform;
                        TrickySetup.StartActive = true;
                        Tricky.transform.localScale = ArmatureScale * FatalityScaleMultiplier;
                        Tricky.transform.position = new Vector3(0, FloorTransform.position.y, 0);
                        if (BoxerSpriteInfo.instance.PlayerIsLeft == BoxerSpriteInfo.instance.IsPlayerWon)
                        {
                            Tricky.animation.Play("text2", 1);
                        }
                        else
                        {
                            Tricky.animation.Play("text1", 1);
                        }
                        UnityFactory.factory.Clear(false);
                    }

                    FatalityRound.Play();

                    AudioPlayerBattle.Instance.PlayFatality();
                    // Phase 4 is handled after this switch, because it waits on FatalityAnimator
                    // rather than the now hidden pre-finish animator.
                    phase += 1;
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        if (IsZoomingOut)
        {
            // Lerp clamps its factor to 0..1. Example: with a 2-second duration and 1 second
            // elapsed, the curve input is 0.5; with a linear curve and a multiplier of 0.8, the
            // scale becomes 0.9 of the start.
            BackgroundTransform.localScale = Vector3.Lerp(zoomStartBackgroundScale, zoomStartBackgroundScale * FatalityScaleMultiplier, ScaleCurve.Evaluate((Time.time - zoomOutStartTime) / ZoomOutDuration));
            FatalityAnimator.transform.localScale = Vector3.Lerp(zoomStartFatalityScale, zoomStartFatalityScale * FatalityScaleMultiplier, ScaleCurve.Evaluate((Time.time - zoomOutStartTime) / ZoomOutDuration));
            // Re-pinned every frame because the floor is a child of the scaled background and
            // moves with it.
            FatalityAnimator.transform.position = FloorTransform.position;
            if ((zoomOutStartTime + ZoomOutDuration) < Time.time)
            {
                IsZoomingOut = false;
            }
        }

        // Runs once: phase becomes 5 at once, so the completion of the finishing move is handled a
        // single time.
        if (phase == 4 && FatalityAnimator.animation.isCompleted)
        {
            phase += 1;
            FatalityAnimator.animation.Stop("fatality");
            Destroy(FatalityAddons.gameObject);

            // The first-time run never offers the video panel.
            if (Saver.isFirstTime)
            {
                EndScene();
            }
            else
            {
                if (vc.CanShow())
                {
                    panel.SetActive(true);
                }
                else
                {
                    EndScene();
                }
            }
        }
    }

    /// <summary>
    /// Removes the battle singletons and starts the fade curtain. The next step is delayed 0.7
    /// seconds through Invoke, which counts scaled time.
    /// </summary>
    public void EndScene()
    {
        if (BoxerSpriteInfo.instance != null) Destroy(BoxerSpriteInfo.instance.gameObject);
        if (UIBattle.instance != null) Destroy(UIBattle.instance.gameObject);
        BattleFade.instance.PlayCurtain();

        if (Saver.isAdsEnabled)
        {
            Invoke("CheckForVideoADS", 0.7f);
        }
        else
        {
            Invoke("LoadNextScene", 0.7f);
        }
    }

    private void CheckForVideoADS()
    {
        // Freezes game time while an ad may play; LoadNextScene restores it.
        Time.timeScale = 0;
        // On a loss the flag flips each time, and an ad is offered only when the flip leaves it
        // false. So false becomes true and nothing is shown, then on the next loss true becomes
        // false and the ad is shown if ready.
        if (Saver.winFailStatus == WinFailStatus.Fail)
        {
            if (Saver.isAdsShownAF)
            {
                Saver.isAdsShownAF = false;
            }
            else
            {
                Saver.isAdsShownAF = true;
            }
        }

        Debug.Log("Saver.IsAdsShownAF - " + Saver.isAdsShownAF);
        if (Saver.winFailStatus == WinFailStatus.Fail && UnityEngine.Advertisements.Advertisement.IsReady("video15") && Saver.isAdsShownAF == false)
        {
            // Both events passed to ShowRewardedAd call LoadNextScene, so the scene moves on
            // whichever of them fires.
            UnityEngine.Events.UnityEvent failVideo = new UnityEngine.Events.UnityEvent();
            failVideo.AddListener(LoadNextScene);
            UnityEngine.Events.UnityEvent giveReward = new UnityEngine.Events.UnityEvent();
            giveReward.AddListener(LoadNextScene);
            AdsManager.instance.ShowRewardedAd(failVideo, "video15", null, giveReward);
        }
        else if (Saver.winFailStatus == WinFailStatus.Win && Saver.Ads30SkippedAfterFight >= 7 && UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            // On a win, the rewardedVideo check with 7 or more skips takes precedence over the
            // video15 check with 3 or more, and each branch resets only its own counter.
            Saver.Ads30SkippedAfterFight = 0;
            UnityEngine.Events.UnityEvent win30Video = new UnityEngine.Events.UnityEvent();
            win30Video.AddListener(LoadNextScene);
            UnityEngine.Events.UnityEvent giveReward = new UnityEngine.Events.UnityEvent();
            giveReward.AddListener(LoadNextScene);
            AdsManager.instance.ShowRewardedAd(win30Video, "rewardedVideo", null, giveReward);
        }
        else if (Saver.winFailStatus == WinFailStatus.Win && Saver.Ads15SkippedAfterFight >= 3 && UnityEngine.Advertisements.Advertisement.IsReady("video15"))
        {
            Saver.Ads15SkippedAfterFight = 0;
            UnityEngine.Events.UnityEvent win15Video = new UnityEngine.Events.UnityEvent();
            win15Video.AddListener(LoadNextScene);
            UnityEngine.Events.UnityEvent giveReward = new UnityEngine.Events.UnityEvent();
            giveReward.AddListener(LoadNextScene);
            AdsManager.instance.ShowRewardedAd(win15Video, "video15", null, giveReward);
        }
        else
        {
            // No ad condition was met or no ad was ready, so the scene leaves at once.
            LoadNextScene();
        }
    }

    public void SaveRecord()
    {
        if (!recordFlag)
        {
            return;
        }
        recordFlag = false;
    }

    public void LoadNextScene()
    {
        // Time.timeScale persists across scene loads, so it is reset to 1 here to undo the pause
        // set in CheckForVideoADS or the tutorial slowdown.
        Time.timeScale = 1;
        if (UIBattle.instance != null) Destroy(UIBattle.instance.gameObject);
        if (BattleInfo.instance != null)
        {
            // PreDestroy is called before BattleInfo's object is destroyed.
            BattleInfo.instance.PreDestroy();
            Destroy(BattleInfo.instance.gameObject);
        }
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Builds three DragonBones armatures, each in its own load, build and clear cycle: the looping
    /// background from BattleInfo's background bundle, the pre-finish armature from Resources, and
    /// the finishing move from the winner's skin bundle in the folder chosen by WinSkin.
    /// </summary>
    private void InitArmatures(int WinSkin)
    {
        UnityFactory.factory.Clear(false);
        int backgroundNumber = BoxerSpriteInfo.instance.Background;
        // Background is zero-based while the asset folders are one-based: Background 0 loads
        // fon1/fon1_Data.asset.
        UnityDragonBonesData BackgroundConfig = BattleInfo.instance.Background.LoadAsset<UnityDragonBonesData>("Assets/InBundles/Backgrounds/fon" + (backgroundNumber + 1) + "/fon" + (backgroundNumber + 1)+ "_Data.asset");
        UnityFactory.factory.LoadData(BackgroundConfig, false, 0.01f, 1);
        UnityArmatureComponent BackgroundArmature = UnityFactory.factory.BuildArmatureComponent("armatureName", string.Empty, string.Empty, string.Empty, null, false);
        BackgroundArmature.CloseCombineMeshs();
        BackgroundArmature.sortingOrder = -10;
        // A play count of 0 loops the background without end; sortingOrder -10 keeps it behind the
        // boxers.
        BackgroundArmature.animation.Play("animtion0", 0);
        BackgroundArmature.transform.SetParent(BackgroundTransform);
        RectTransform rt = BackgroundArmature.gameObject.AddComponent<RectTransform>();
        rt.localScale = new Vector3(110, 110, 1);
        rt.position = Vector3.zero;
        rt.anchoredPosition = Vector2.zero;
        // Parenting the floor under the background makes it scale with the zoom, which is why
        // Update re-reads FloorTransform.position during the zoom.
        FloorTransform.SetParent(BackgroundTransform);
        Debug.Log(BackgroundConfig);
        UnityFactory.factory.Clear(false);

        UnityDragonBonesData PreFatality_Player = Resources.Load<UnityDragonBonesData>("PreFatality/PreFatality_Data");
        PreFatality_Player.textureAtlas = Resources.Load<DragonBonesAtlas>("PreFatality/atlasAsset").thisAtlases;
        UnityFactory.factory.LoadData(PreFatality_Player, false, 0.01f, 1);
        PreFatalityAnimator = UnityFactory.factory.BuildArmatureComponent("fatality", string.Empty, string.Empty, string.Empty, null, false);
        PreFatalityAnimator.CloseCombineMeshs();
        AnimatedBoxerSpriteSetup PreFatalityAnimatorSetup = PreFatalityAnimator.gameObject.AddComponent<AnimatedBoxerSpriteSetup>();
        PreFatalityAnimatorSetup.FloorPosition = FloorTransform;
        PreFatalityAnimatorSetup.StartActive = true;
        PreFatalityAnimator.transform.localScale = ArmatureScale;
        UnityFactory.factory.Clear(false);


        AssetBundle adds;
        // The finishing move belongs to the winner: the player's bundle when the player won,
        // otherwise the enemy's.
        if (BoxerSpriteInfo.instance.IsPlayerWon)
        {
            adds = BattleInfo.instance.PlayerSkinAdds;
        }
        else
        {
            adds = BattleInfo.instance.EnemySkinAdds;
        }

        UnityDragonBonesData Fatality = adds.LoadAsset<UnityDragonBonesData>("Assets/InBundles/boxer" + WinSkin.ToString() + "/BMfatalityF" + WinSkin.ToString() + "bake_Data.asset");
        Fatality.textureAtlas = adds.LoadAsset<DragonBonesAtlas>("Assets/InBundles/boxer" + WinSkin.ToString() + "/atlasAsset.asset").thisAtlases;
        UnityFactory.factory.LoadData(Fatality, false, 0.01f, 1);
        FatalityAnimator = UnityFactory.factory.BuildArmatureComponent("fatality", string.Empty, string.Empty, string.Empty, null, false);
        FatalityAnimator.CloseCombineMeshs();
        AnimatedBoxerSpriteSetup FatalityAnimatorSetup = FatalityAnimator.gameObject.AddComponent<AnimatedBoxerSpriteSetup>();
        // Unlike the pre-finish setup, StartActive is not set here; Update activates this object
        // in phase 3.
        FatalityAnimatorSetup.FloorPosition = FloorTransform;
        FatalityAnimator.transform.localScale = ArmatureScale;
        UnityFactory.factory.Clear(false);

        // The winner stands on the left exactly when PlayerIsLeft equals IsPlayerWon (the player
        // is left and won, or right and lost). In that case both armatures are mirrored by
        // negating their x scale.
        if (BoxerSpriteInfo.instance.PlayerIsLeft == BoxerSpriteInfo.instance.IsPlayerWon)
        {
            PreFatalityAnimator.transform.localScale = new Vector3(-PreFatalityAnimator.transform.localScale.x, PreFatalityAnimator.transform.localScale.y, PreFatalityAnimator.transform.localScale.z);
            FatalityAnimator.transform.localScale = new Vector3(-FatalityAnimator.transform.localScale.x, FatalityAnimator.transform.localScale.y, FatalityAnimator.transform.localScale.z);
        }
    }

    /// <summary>
    /// Spawns a tutorial tooth at the minigame's start position with its collider off, so it cannot
    /// be clicked until AnimateClickAction runs 1.2 seconds later.
    /// </summary>
    public void SpawnTutorialTeeth()
    {
        tutorialTooth = Instantiate(minigameScript.ToothPrefab, minigameScript.StartPos, Quaternion.identity);
        tutorialTooth.GetComponent<Collider2D>().enabled = false;
        tutorialTooth.GetComponent<ToothClickable>().moveSpeed = 2.5f;
        Invoke("AnimateClickAction", 1.2f);
    }

    public void AnimateClickAction()
    {
        tutorialTooth.GetComponent<Collider2D>().enabled = true;
        // Nearly freezes the game while the hint plays; its animation timeScale of 1000 offsets
        // the 0.001, since 1000 × 0.001 = 1.
        Time.timeScale = 0.001f;
        // The TutorialAnimation prefab's first child must carry a UnityArmatureComponent. The hint
        // is parented to the tooth, so its rotation is reset to keep it upright.
        var tutorialAnimator = Instantiate(TutorialAnimation, tutorialTooth.transform).transform.GetChild(0).GetComponent<UnityArmatureComponent>();
        tutorialAnimator.animation.timeScale = 1000;
        tutorialAnimator.transform.rotation = Quaternion.identity;
    }
}
