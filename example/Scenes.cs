// The host's scenes: each scene the game loads is built here in code, with the objects, inspector
// values, prefabs and data assets a Unity scene file would hold (there are no scene files).
using System;
using System.Collections.Generic;
using System.Reflection;
using DragonBones;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    // No script names the scene the game starts in; it holds the objects kept across scenes.
    public const string First = "Start";

    // Root objects of the scene built last (tests and the example look things up in them).
    public static readonly List<GameObject> Built = new List<GameObject>();

    /// <summary>
    /// The assembly that holds Saver. FillTree and Fill act only on components and base types from
    /// this assembly, so engine and library components such as Camera, Button or ScrollRect keep
    /// the values they were created with.
    /// </summary>
    static readonly Assembly Game = typeof(Saver).Assembly;

    // Components a script fetches with GetComponent from its own object (added first, as RequireComponent would).
    static readonly Dictionary<Type, Type[]> Needs = new Dictionary<Type, Type[]>
    {
        [typeof(AudioPlayer)] = new[] { typeof(AudioSource) },
        [typeof(AudioPlayerBattle)] = new[] { typeof(AudioSource) },
        [typeof(AudioPlayerMusic)] = new[] { typeof(AudioSource) },
        [typeof(SoundAdditions)] = new[] { typeof(AudioSource) },
        [typeof(GpsLogIn)] = new[] { typeof(Image) },
        [typeof(NewAchievemenNote)] = new[] { typeof(Image) },
        [typeof(BattleFade)] = new[] { typeof(UnityArmatureComponent) },
        [typeof(CharacterSelection)] = new[] { typeof(ScrollRect) },
        [typeof(SideChoice)] = new[] { typeof(Animator), typeof(SpriteRenderer) },
        [typeof(UIBattle)] = new[] { typeof(Canvas) },
        [typeof(ThisBoxerName)] = new[] { typeof(Text) },
        [typeof(FistDraggable)] = new[] { typeof(Rigidbody2D) },
        [typeof(VideoController)] = new[] { typeof(RawImage) },
        [typeof(UnlockModeForWins)] = new[] { typeof(Button) },
    };

    /// <summary>
    /// Stores Build in EngineHost.SceneBuilder, so any scene name passed there is built by the
    /// switch in Build.
    /// </summary>
    public static void Install() => EngineHost.SceneBuilder = Build;

    /// <summary>
    /// Loads the scene named First ("Start"), which Build turns into StartScene's objects.
    /// </summary>
    public static void Start() => SceneManager.LoadScene(First);

    /// <summary>
    /// Each build runs in a fixed order: a camera first, then the named scene's roots (all
    /// inactive), then FillTree over every root, and only then activation. Because of that order,
    /// no Awake or OnEnable sees a field left empty.
    /// </summary>
    public static void Build(string scene)
    {
        // The previous scene's roots are only dropped from the list, not destroyed, so Find and
        // FillTree afterwards see the new scene alone.
        Built.Clear();
        // Every scene has its camera (Camera.main: BattleFade, FistDraggable, ToothClickable, UIBattle).
        Root("Main Camera", typeof(Camera)).tag = "MainCamera";
        // The camera was the first Root created, so it is Built[0]. A z of -10 puts it in front of
        // the objects the scenes place at z 0.
        Built[0].transform.position = new Vector3(0, 0, -10);
        // Unknown names only log a warning, which leaves a scene holding nothing but the camera.
        switch (scene)
        {
            case First: StartScene(); break;
            case "MainMenu": MainMenu(); break;
            // The hot-seat variant shares the normal build; only the training scene passes true
            // into isTraining.
            case "SideChoice": case "SideChoiceHotSeat": SideChoice(false); break;
            case "SideChoiceTraining": SideChoice(true); break;
            // Battle and BattleHotSeat are built alike; Training differs only by
            // battle.isTraining.
            case "Battle": case "BattleHotSeat": Battle(false); break;
            case "Training": Battle(true); break;
            case "Fatality": Fatality(); break;
            case "SideChoiceOnlinePVP": SideChoiceOnline(); break;
            case "Champion": Champion(); break;
            default: Debug.LogWarning("The example doesn't build scene " + scene); break;
        }
        // Every root is still inactive here, because Root switches each one off. The activation
        // loop below runs over a copy of Built, so the enumeration holds even if Built changes
        // while scripts wake.
        foreach (GameObject root in Built) FillTree(root.transform);
        // A loaded scene's objects all exist before the first Awake; they wake root by root, in order.
        foreach (GameObject root in Built.ToArray()) root.SetActive(true);
    }

    // Parts of scenes built in the other Scenes.*.cs files (left out where no file builds them).
    static partial void SideChoiceOnline();
    static partial void Champion();
    /// <summary>
    /// MenuShop has its body in Scenes.Shop.cs. A partial method with no implementing part is an
    /// empty call, so a scene without that part simply lacks those objects.
    /// </summary>
    static partial void MenuShop(MainMenu_manager menu);
    static partial void MenuBonuses(MainMenu_manager menu);
    static partial void MenuAchievements(MainMenu_manager menu);
    static partial void MenuSettings(MainMenu_manager menu);
    static partial void MenuChampion(MainMenu_manager menu);
    static partial void BattleModes(BattleController battle);
    static partial void FatalityVideo(FatalityAnimationController fatality);

    /// <summary>
    /// Searches depth-first, root by root in Built order, and returns the first match or null.
    /// GetComponent also sees components on inactive objects, so this works before Build activates
    /// the roots.
    /// </summary>
    public static T Find<T>() where T : Component
    {
        foreach (GameObject root in Built)
        {
            T found = Find<T>(root.transform);
            if (found != null) return found;
        }
        return null;
    }

    static T Find<T>(Transform t)
    {
        if (t == null) return default;
        T own = t.gameObject.GetComponent<T>();
        // An object's own component wins over any on its descendants, and earlier children win
        // over later ones.
        if (own != null) return own;
        foreach (Transform child in t)
        {
            T found = Find<T>(child);
            if (found != null) return found;
        }
        return default;
    }

    // ---- the scenes ----

    static void StartScene()
    {
        Add<AudioManager>(Root("AudioManager")).MasterMixer = new AudioMixer { name = "MasterMixer" };
        Add<AudioPlayer>(Root("AudioPlayer"));
        AudioPlayerMusic music = Add<AudioPlayerMusic>(Root("AudioPlayerMusic"));
        // A blank clip of 44100 × 90 samples at 44100 Hz, which is 90 seconds of stereo. Its
        // AudioSource exists because Needs made Add put one on before AudioPlayerMusic.
        music.LobbyMusic = AudioClip.Create("LobbyMusic", 44100 * 90, 2, 44100, false);
        music.GetComponent<AudioSource>().loop = true;
        Add<BattleFade>(Root("BattleFade"));
        Add<Purchase>(Root("Purchase"));
        BattleStats stats = Add<BattleStats>(Root("BattleStats"));
        stats.AchData = Achievements();
        stats.AchievesParent = Go(stats.transform, "Panels").transform;
        stats.ShowDelay = 1.2f;
        stats.AchievesPrefabs = new List<GameObject>();
        foreach (string panel in new[] { "HeadHit", "FirstHit", "Combo", "Fatality", "Panel4", "Panel5", "Achievement" })
            stats.AchievesPrefabs.Add(Prefab(panel, typeof(Image)));
        // Index 6 is the "Achievement" panel from the list above, which is the only one that gets
        // the pop-up script.
        AchievementPopUp popUp = Add<AchievementPopUp>(stats.AchievesPrefabs[6]);
        // One slot per AchievementEnum value, so Icons[(int)thisAchievement] in
        // AchievementPopUp.Start stays in range.
        popUp.Icons = new Sprite[Enum.GetValues(typeof(AchievementEnum)).Length];
        // Prefabs are not among Built's roots, so Build's FillTree pass never reaches this one; it
        // is filled here by hand.
        FillTree(popUp.transform);
        Add<AdsManager>(Root("AdsManager")).GameId = "1000000";
        Add<AssetBundles_Manager>(Root("AssetBundles_Manager"));
        Add<GooglePlayInit>(Root("GooglePlayInit"));
        Add<VersionLoader>(Root("VersionLoader")).paramVersion = "actualVersion";
    }

    static void MainMenu()
    {
        Add<MoneyController>(Root("MoneyController"));
        MenuBoxerSkin skin = Add<MenuBoxerSkin>(Root("MenuBoxerSkin"));
        skin.HelmSprite = Prefab("Helm", typeof(SpriteRenderer));
        skin.BodySprite = Prefab("BodyAdds", typeof(SpriteRenderer));
        skin.TitlePosition = new Vector3(0, -1, 0);
        skin.ResultsPosition = new Vector3(-4, -1, 0);

        // The menu canvas root carries MainMenu_manager. Its panel fields are set through Set, so
        // private serialized fields can be filled as well.
        GameObject canvas = Root("Canvas", typeof(Canvas));
        MainMenu_manager menu = Add<MainMenu_manager>(canvas);
        Transform ui = canvas.transform;
        // Panels a scene keeps switched off until a script opens them.
        foreach (string name in new[] { "BattleResultsPanel", "logoTutor", "firstVictoryIcon", "MoneyCongratsGO", "PopupBoxerSkin", "championExitPanel", "championPanel" })
        {
            GameObject panel = Go(ui, name);
            panel.SetActive(false);
            // Each object name doubles as a field name. A name with no matching field makes
            // GetField return null, and Set then throws.
            Set(menu, name, panel);
        }
        // The results panel is inactive, so BattleResults' Awake waits until a script opens the
        // panel.
        BattleResults results = Add<BattleResults>(menu.BattleResultsPanel);
        results.NextColumnDelay = 0.3f;
        foreach (string row in new[] { "Victory", "FirstVictory", "Fatality", "FirstHit", "HeadHit", "Combo" })
            Set(results, row, Go(results.transform, row, typeof(Animation)));
        var cups = new GameObject[4];
        // Four hidden Image objects, cup0 to cup3, handed over as one array.
        for (int i = 0; i < cups.Length; i++) (cups[i] = Go(ui, "cup" + i, typeof(Image))).SetActive(false);
        Set(menu, "cups", cups);

        // The fighter picker sits on the mode panel, which MainMenu_manager opens for a chosen mode.
        GameObject modePanel = Go(ui, "modeVsPcPanel");
        Set(menu, "modeVsPcPanel", modePanel);
        GameObject picker = Go(modePanel.transform, "CharacterSelection");
        // Added explicitly so its content can be set here. Needs would otherwise add the
        // ScrollRect when CharacterSelection arrives, and Add returns this one instead of a
        // second.
        ScrollRect scroll = Add<ScrollRect>(picker);
        // Row on the content places each avatar 2 units further along x than the one before.
        scroll.content = (RectTransform)Go(picker.transform, "Content", typeof(RectTransform), typeof(Row)).transform;
        CharacterSelection selection = Add<CharacterSelection>(picker);
        selection.charData = Characters();
        selection.CenterPoint = Go(picker.transform, "CenterPoint").transform;
        selection.MinVelocitySquared = 1;
        selection.AvatarPrefab = Prefab("Avatar", typeof(RectTransform), typeof(SelectorAvatar));
        // The avatar prefab has to be filled by hand for the same reason as the pop-up prefab.
        FillTree(selection.AvatarPrefab.transform);
        selection.Buttons = new List<GameObject>();
        // Thirteen Button objects directly under the picker.
        for (int i = 0; i < 13; i++) selection.Buttons.Add(Go(picker.transform, "Button" + i, typeof(Button)));
        selection.BackDrops = new List<Sprite>();
        for (int i = 0; i < 4; i++) selection.BackDrops.Add(new Sprite { name = "BackDrop" + i });

        BonusManager bonuses = Add<BonusManager>(Root("BonusManager"));
        bonuses.Bonuses = new BonusManager.BonusGroup[6];
        // Six groups, each with its own icon child and an empty UnityEvent, so invoking
        // bonusAction does nothing until listeners are added.
        for (int i = 0; i < bonuses.Bonuses.Length; i++)
            bonuses.Bonuses[i] = new BonusManager.BonusGroup { bonusIcon = Go(bonuses.transform, "BonusIcon" + i), bonusAction = new UnityEvent() };
        Add<FreeChest>(Go(bonuses.transform, "FreeChest")).openEvery = 9;
        // The true argument includes inactive objects. It is needed because the whole BonusManager
        // root stays inactive until the end of Build.
        bonuses.fc = bonuses.GetComponentInChildren<FreeChest>(true);
        // These calls come after the picker exists, because MenuShop looks the picker up with Find
        // to add a tap button to its avatar prefab.
        MenuShop(menu);
        MenuBonuses(menu);
        MenuAchievements(menu);
        MenuSettings(menu);
        MenuChampion(menu);
    }

    static void SideChoice(bool training)
    {
        Add<BattleInfo>(Root("BattleInfo"));
        // Needs puts an Animator and a SpriteRenderer on before SideChoice.
        SideChoice side = Add<SideChoice>(Root("SideChoice"));
        side.isTraining = training;
        side.VSScreen = Go(side.transform, "VSScreen");
        // The VS screen stays hidden until a script turns it on.
        side.VSScreen.SetActive(false);
        side.VS_Anim = Add<Animation>(Go(side.VSScreen.transform, "VS"));
        side.VS_Anim["VS"].length = 2;
    }

    static void Battle(bool training)
    {
        GameObject floor = Root("Floor");
        BattleController battle = Add<BattleController>(Root("BattleController"));
        battle.isTraining = training;
        battle.FloorPosition = floor.transform;
        // LeftBoxer is built before RightBoxer; see Boxer for how each is placed.
        battle.LeftBoxer = Boxer(true);
        battle.RightBoxer = Boxer(false);

        UIBattle ui = Add<UIBattle>(Root("UIBattle"));
        Go(Go(ui.transform, "SafeArea").transform, "Phrases");
        foreach (bool left in new[] { true, false })
        {
            HP_Slider hp = Add<HP_Slider>(Go(ui.transform, left ? "L_HP" : "R_HP"));
            hp.isLeft = left;
            // Left bar at local x -4, right at +4.
            hp.LocalOffset = new Vector3(left ? -4 : 4, 0, 0);
            Add<ThisBoxerName>(Go(ui.transform, left ? "L_Name" : "R_Name")).IsLeft = left;
        }
        Add<PauseButton>(Go(ui.transform, "PauseButton"));

        BattlePhrases phrases = Add<BattlePhrases>(Root("BattlePhrases"));
        // The chained assignment sets all three counts to 5.
        phrases.HeadHitCount = phrases.BodyHitCount = phrases.MissedCount = 5;
        phrases.PhraseGO = Prefab("Phrase", typeof(Image));
        // The Phrase prefab's text sits on a child, not on the Image object itself.
        Go(phrases.PhraseGO.transform, "Text", typeof(Text));
        VFXSpawner vfx = Add<VFXSpawner>(Root("VFXSpawner"));
        vfx.BloodPrefab = Prefab("Blood");
        vfx.TeethPrefab = Prefab("Teeth");
        BattleSounds();
        BattleModes(battle);
    }

    // A boxer facing the centre (the left one is mirrored): body and head to be hit, two fists.
    static BoxerController Boxer(bool left)
    {
        GameObject root = Root(left ? "LeftBoxer" : "RightBoxer");
        // The left boxer stands at x -3 and the right at +3. An x scale of -1 mirrors the left
        // one, so the same local offsets face the centre from both sides.
        root.transform.position = new Vector3(left ? -3 : 3, 0, 0);
        root.transform.localScale = new Vector3(left ? -1 : 1, 1, 1);
        BoxerController boxer = Add<BoxerController>(root);
        // Both hit parts of a boxer share its side's layer.
        int layer = LayerMask.NameToLayer(left ? "L_Body" : "R_Body");
        // The body box is centred at local (0, 0.5) and sized 1.2 × 2. The head box sits at (0,
        // 2.2), is 1 × 1, and carries four damageable parts.
        BodyHit body = Part(boxer, "Body", new Vector2(0, 0.5f), new Vector2(1.2f, 2f), layer, DamageToParts.Part.Body);
        BodyHit head = Part(boxer, "Head", new Vector2(0, 2.2f), new Vector2(1f, 1f), layer,
            DamageToParts.Part.Nose, DamageToParts.Part.R_Eye, DamageToParts.Part.L_Eye, DamageToParts.Part.Mouth);
        boxer.BodyCollider = body.gameObject;
        boxer.HeadCollider = head.gameObject;
        YourSideIndication side = Add<YourSideIndication>(Go(root.transform, "YourSide"));
        side.thisBoxer = boxer;
        boxer.LFistDraggable = Fist(boxer, side, left, "LFist", 1f);
        // The left fist rests at local height 1. The right fist rests at 2.2, the same height as
        // the head box's centre.
        boxer.RFistDraggable = Fist(boxer, side, left, "RFist", 2.2f);
        // Each fist refers to the other, so the two link both ways.
        boxer.LFistDraggable.pairedFist = boxer.RFistDraggable;
        boxer.RFistDraggable.pairedFist = boxer.LFistDraggable;
        boxer.PhrasePosition = Go(root.transform, "PhrasePosition").transform;
        boxer.PhrasePosition.localPosition = new Vector3(0, 3.3f, 0);
        // The AI winds a fist up backwards (world x away from the opponent) before it punches.
        float back = left ? -1 : 1;
        boxer.minDirection = new Vector3(back, 0.3f, 0);
        // The two directions differ only in y, from 0.3 up to 0.3 down.
        boxer.maxDirection = new Vector3(back, -0.3f, 0);
        boxer.minStrength = 0.3f; boxer.maxStrength = 0.5f;
        boxer.minDuration = 0.2f; boxer.maxDuration = 0.35f;
        boxer.minCooldown = 0.8f; boxer.maxCooldown = 1.6f;
        return boxer;
    }

    /// <summary>
    /// Builds one hittable part: a kinematic, gravity-free body with a box collider, and a tag
    /// equal to the part's name, so the tags "Body" and "Head" must exist. Each listed enum value
    /// becomes a child DamageToParts named after that value, with a MeshRenderer.
    /// </summary>
    static BodyHit Part(BoxerController boxer, string name, Vector2 at, Vector2 size, int layer, params DamageToParts.Part[] parts)
    {
        // Add gives every new Rigidbody2D a gravityScale of 0.
        GameObject go = Go(boxer.transform, name, typeof(Rigidbody2D), typeof(BoxCollider2D));
        go.transform.localPosition = at;
        go.layer = layer;
        go.tag = name;
        go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.GetComponent<BoxCollider2D>().size = size;
        BodyHit hit = Add<BodyHit>(go);
        hit.DamageableParts = new List<DamageToParts>();
        foreach (DamageToParts.Part part in parts)
        {
            DamageToParts damage = Add<DamageToParts>(Go(go.transform, part.ToString(), typeof(MeshRenderer)));
            damage.Boxer = boxer;
            damage.part = part;
            hit.DamageableParts.Add(damage);
        }
        return hit;
    }

    static FistDraggable Fist(BoxerController boxer, YourSideIndication side, bool left, string name, float height)
    {
        Transform root = boxer.transform;
        GameObject go = Go(root, name);
        // Local x -1.6 turns into a world position in front of the boxer on either side. Right
        // boxer: 3 - 1.6 = 1.4. Left boxer, mirrored: -3 + 1.6 = -1.4.
        go.transform.localPosition = new Vector3(-1.6f, height, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        // Adding FistDraggable adds its Rigidbody2D through Needs, which is why thisRB can be
        // fetched on the next line.
        FistDraggable fist = Add<FistDraggable>(go);
        fist.thisRB = go.GetComponent<Rigidbody2D>();
        fist.IsLeft = left;
        fist.thisIndicator = side;
        // Rest and aim points are siblings on the boxer root, not children of the fist, so they
        // stay put while the fist moves.
        fist.RestPoint = Go(root, name + "Rest").transform;
        fist.RestPoint.localPosition = go.transform.localPosition;
        fist.AimPoint = Go(root, name + "Aim").transform;
        // Local x -6 lands on the opponent's spot. Right boxer: 3 - 6 = -3. Left boxer: -3 + 6 =
        // 3.
        fist.AimPoint.localPosition = new Vector3(-6, height, 0);
        fist.ForceMult = 150;
        fist.StopVelocity = 0;
        fist.AttackCooldown = 0.12f;
        fist.IdleMoveDirection = new Vector2(0, 1);
        fist.IdleMoveForce = 2;
        fist.IdleMoveRate = 3;
        // The idle offset reuses the fist's height, so the two fists are given different offsets,
        // 1 and 2.2.
        fist.IdleMoveOffset = height;
        FistCollision hit = Add<FistCollision>(go);
        hit.TargetFist = fist;
        hit.HeadDamage = 10;
        hit.BodyDamage = 7;
        hit.FistForceMultiplier = 20;
        hit.BodyForceMultiplier = hit.HeadForceMultiplier = 5;
        // Without FistSpring, a fist that has hit is never pulled back toward RestPoint.
        Add<FistSpring>(go).Fist = fist;
        return fist;
    }

    static void BattleSounds()
    {
        AudioPlayerBattle sounds = Add<AudioPlayerBattle>(Root("AudioPlayerBattle"));
        // Each clip is a blank one-second mono clip from Clip.
        sounds.Punches = new[] { Clip("Punch1"), Clip("Punch2") };
        sounds.Rounds = new[] { Clip("Round1"), Clip("Fight") };
    }

    static void Fatality()
    {
        BattleSounds();
        // The mini-game's Start runs before the controller's, so the first fight's easy settings stand.
        TeethMiniGame minigame = Add<TeethMiniGame>(Root("Minigame"));
        GameObject minigameUI = Root("MinigameUI", typeof(Canvas));
        minigame.UIPanel = Go(minigameUI.transform, "Teeth").transform;
        // Parallel arrays of three entries each: needed rotations 3, 4, 5 and total rotations 8,
        // 9, 10.
        minigame.toothNeededRotation = new[] { 3, 4, 5 };
        minigame.toothTotalRotation = new[] { 8, 9, 10 };
        minigame.ToothPrefab = Prefab("Tooth", typeof(BoxCollider2D), typeof(ToothClickable));
        // ToothPrefab is tagged "Tooth", so that tag must exist.
        minigame.ToothPrefab.tag = "Tooth";
        ToothClickable tooth = minigame.ToothPrefab.GetComponent<ToothClickable>();
        tooth.moveSpeed = 2;
        tooth.rotationSpeed = 90;
        tooth.dirOffset = 0.3f;
        minigame.ToothUIPrefab = Prefab("ToothIcon", typeof(Image));
        // The icon's lit overlay starts hidden.
        Go(minigame.ToothUIPrefab.transform, "Lit", typeof(Image)).SetActive(false);
        minigame.StartPos = new Vector3(0, 4.5f, 0);
        minigame.XOffset = 3;
        minigame.ToothCooldown = 0.7f;
        minigame.StartDelay = 3;

        FatalityAnimationController fatality = Add<FatalityAnimationController>(Root("FatalityAnimationController"));
        Transform t = fatality.transform;
        fatality.Minigame = minigame.gameObject;
        fatality.MinigameUI = minigameUI;
        GameObject panel = Go(t, "VideoPanel");
        panel.SetActive(false);
        // panel and vc are set by field name through Set.
        Set(fatality, "panel", panel);
        Set(fatality, "vc", Add<VideoController>(Go(panel.transform, "Video")));
        // Each of the four pre-fatality groups holds three active objects.
        fatality.PreFatalityStartAddon = Additions(t, "StartAdds", 3, true);
        fatality.PreFatalityIdleAddon = Additions(t, "IdleAdds", 3, true);
        fatality.PreFatalityEnd1Addon = Additions(t, "End1Adds", 3, true);
        fatality.PreFatalityEnd2Addon = Additions(t, "End2Adds", 3, true);
        // One group per character, all inactive at the start.
        fatality.FatalityAddsArray = Additions(t, "FatalityAdds", (int)Saver.charsCount, false);
        // A linear curve that goes from 0 at time 0 to 1 at time 1.
        fatality.ScaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        fatality.ArmatureScale = Vector3.one;
        fatality.FatalityScaleMultiplier = 1.3f;
        fatality.ZoomOutDuration = 1;
        fatality.FloorTransform = Go(t, "Floor").transform;
        fatality.FloorTransform.position = new Vector3(0, -3, 0);
        fatality.BackgroundTransform = Go(t, "Background").transform;
        fatality.BodyAddsInstance = Prefab("BodyAdds", typeof(SpriteRenderer));
        fatality.HastaLaVistaPrefab = Prefab("HastaLaVista");
        fatality.TutorialAnimation = Prefab("TapHint");
        Go(fatality.TutorialAnimation.transform, "Hand", typeof(UnityArmatureComponent));
        FatalityVideo(fatality);
    }

    /// <summary>
    /// Makes a holder child named name, with children named name1 up to nameN, numbered from 1.
    /// Each child carries FatalityAdditions and is switched on or off as active says.
    /// </summary>
    static FatalityAdditions[] Additions(Transform parent, string name, int count, bool active)
    {
        GameObject holder = Go(parent, name);
        var adds = new FatalityAdditions[count];
        for (int i = 0; i < count; i++)
        {
            adds[i] = Add<FatalityAdditions>(Go(holder.transform, name + (i + 1)));
            adds[i].gameObject.SetActive(active);
        }
        return adds;
    }

    // ---- data assets ----

    static AchievementsData Achievements()
    {
        AchievementsData data = ScriptableObject.CreateInstance<AchievementsData>();
        data.name = "AchievementsData";
        var all = (AchievementEnum[])Enum.GetValues(typeof(AchievementEnum));
        // Indexing by (int)id requires AchievementEnum's values to run from 0 to count − 1.
        data.allAchievements = new Achievement[all.Length];
        int[] levels = { 1, 3, 10, 30, 100, 300, 1000, 3000, 10000, 30000, 100000, 300000 };
        foreach (AchievementEnum id in all)
        {
            var rewards = new int[levels.Length];
            // Rewards are 50, 100, … up to 600 across the twelve levels. Every achievement gets
            // its own rewards array, while all achievements except Terminator share one levels
            // array.
            for (int i = 0; i < rewards.Length; i++) rewards[i] = 50 * (i + 1);
            // Terminator has one level: every other achievement complete.
            data.allAchievements[(int)id] = new Achievement { ID = id, Levels = id == AchievementEnum.Terminator ? new[] { 1 } : levels, Rewards = rewards };
        }
        return data;
    }

    static CharactersData Characters()
    {
        CharactersData data = ScriptableObject.CreateInstance<CharactersData>();
        data.name = "CharactersData";
        data.allCharacters = new CharactersData.Character[(int)Saver.charsCount];
        var ways = (BuySkinMethod[])Enum.GetValues(typeof(BuySkinMethod));
        for (int i = 0; i < data.allCharacters.Length; i++)
            data.allCharacters[i] = new CharactersData.Character { UnlockMethod = ways[i % ways.Length], CreditPrice = 1000 + 250 * i };
        return data;
    }

    /// <summary>
    /// A silent clip of one second: 44100 samples, mono, at 44100 Hz.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    // ---- building blocks ----

    static GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        // Roots start inactive, so nothing wakes until Build turns them on.
        go.SetActive(false);
        Built.Add(go);
        foreach (Type t in components) Add(go, t);
        return go;
    }

    static GameObject Go(Transform parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        // Passing false keeps the local position at zero, so a new child starts at its parent's
        // origin. Under an inactive parent it stays inactive in the hierarchy.
        go.transform.SetParent(parent, false);
        foreach (Type t in components) Add(go, t);
        return go;
    }

    // An object outside the scene for scripts to Instantiate.
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = EngineHost.CreatePrefab(name);
        foreach (Type t in components) Add(go, t);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => (T)Add(go, typeof(T));

    static Component Add(GameObject go, Type type)
    {
        // Every GameObject already has a Transform, so the existing one is returned.
        if (type == typeof(Transform)) return go.transform;
        // An existing component of the same type, or of a type derived from it, is reused. Asking
        // for a type twice therefore never adds a duplicate.
        foreach (Component c in go.GetComponents<Component>()) if (type.IsInstanceOfType(c)) return c;
        // Dependencies from Needs go on first, recursively, before the type itself.
        if (Needs.TryGetValue(type, out Type[] needs)) foreach (Type t in needs) Add(go, t);
        Component added = go.AddComponent(type);
        // This applies to every Rigidbody2D created here, including those Needs adds.
        if (added is Rigidbody2D rb) rb.gravityScale = 0;
        return added;
    }

    /// <summary>
    /// GetField with these flags finds a field declared on the target's own type or a public one
    /// inherited from a base type. A private field of a base type is not found; for such a name, or
    /// any name with no field at all, SetValue throws.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    // Fills the serialized fields of the game's components that the scene left empty, as the
    // editor's objects behind them would: strings "", lists and arrays empty, serializable classes
    // new, a GameObject or component a new child named after the field (a game component of a
    // type the scene already has is that one); a blank one-second clip for a missing AudioClip.
    static void FillTree(Transform t)
    {
        // The children are copied first, because Fill adds new child objects under these
        // components. The copy keeps the loop stable and stops FillTree from descending into the
        // children Fill just made.
        var children = new List<Transform>();
        foreach (Transform child in t) children.Add(child);
        // Only MonoBehaviours from the game's assembly are filled.
        foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
            if (mb.GetType().Assembly == Game) Fill(mb, 0);
        foreach (Transform child in children) FillTree(child);
    }

    public static void Fill(Component c, int depth)
    {
        // Walks the type and its base types for as long as they belong to the game's assembly.
        // DeclaredOnly makes each field come up exactly once.
        for (Type type = c.GetType(); type != null && type.Assembly == Game; type = type.BaseType)
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Skips the fields Unity would not serialize: readonly ones, those marked
                // NonSerialized, and non-public ones without SerializeField.
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                object value = f.GetValue(c);
                // For Unity objects the overloaded != decides, so a missing or destroyed reference
                // counts as empty and gets filled. Any other non-null value is kept.
                if (value is UnityEngine.Object o ? o != null : value != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
                else if (ft == typeof(GameObject)) f.SetValue(c, Go(c.transform, f.Name));
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                {
                    // A field of a game component type takes the one Find locates in the scene's
                    // roots before anything new is made.
                    Component existing = ft.Assembly == Game ? FindIn(ft) : null;
                    // New components are only made at depths 0 to 2. Example: Fill(c, 0) makes X,
                    // Fill(X, 1) makes Y, Fill(Y, 2) makes Z, and Fill(Z, 3) leaves its unfound
                    // fields null, which ends the chain.
                    if (existing == null && depth >= 3) continue;
                    Component made = existing ?? Add(Go(c.transform, f.Name), ft);
                    // A newly made body is set to kinematic. Since Add already set its gravity to
                    // 0, it stays put.
                    if (existing == null && made is Rigidbody2D rb) rb.bodyType = RigidbodyType2D.Kinematic;
                    if (existing == null && ft.Assembly == Game) Fill(made, depth + 1);
                    f.SetValue(c, made);
                }
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                         && ft.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(ft));
            }
    }

    static Component FindIn(Type type)
    {
        // Only the public Find<T> matches these flags, so GetMethod does not meet the private
        // overload with the same name.
        var finder = typeof(Scenes).GetMethod(nameof(Find), BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(type);
        return (Component)finder.Invoke(null, null);
    }
}

// Stands in for the joint that holds a fist in the scene: once a punch is over, the fist is pulled
// back to its rest point (the stand-in physics has no joints, and no script moves a fist back).
public class FistSpring : MonoBehaviour
{
    public FistDraggable Fist;
    public float Stiffness = 80, Damping = 16;

    /// <summary>
    /// A damped spring that applies force = toRest × Stiffness − velocity × Damping. Example: one
    /// unit from rest and moving toward it at 2 units per second gives 80 − 32 = 48 units of force.
    /// </summary>
    void FixedUpdate()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        // The spring does nothing until the fist's HasHit is set, and nothing on an object without
        // a Rigidbody2D.
        if (!Fist.HasHit || rb == null) return;
        // Subtracting the two positions gives a Vector3, and assigning it to a Vector2 drops the z
        // part.
        Vector2 toRest = Fist.RestPoint.position - transform.position;
        rb.AddForce(toRest * Stiffness - rb.velocity * Damping);
    }
}

// What a horizontal layout group does: lays its children out in a row, 2 units apart.
public class Row : MonoBehaviour
{
    public float Spacing = 2;

    void Update()
    {
        // The layout is redone every frame: child i goes to x = i × Spacing, so child 3 sits at x
        // 6. Reordering the siblings therefore moves them on the next frame.
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(i * Spacing, 0, 0);
    }
}
