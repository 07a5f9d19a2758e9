/*
 * Drives the main menu through its settings panel and side panels: each test starts from
 * Fresh.Start, opens the menu with Menu(), clicks buttons found by name in the built scenes, steps
 * the engine so texts and sprites refresh, then checks texts, mixer values, saves and
 * EngineHost.Exceptions. Restart keeps the PlayerPrefs saves and the exceptions thrown so far, so
 * checks after it show what the game reads back when it starts again. Text reads a named Text,
 * Label the first Text under a button, and Mixer an exposed AudioMixer parameter.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// Settings and language, the version check, menu extras, the test-scene set-up.
public class SettingsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, and the assembly disables parallel runs, so each
    /// test gets the new-process statics alone.
    /// </summary>
    public SettingsTests() => Fresh.Start();

    static string Text(string name) => Named(name).GetComponent<Text>().text;

    /// <summary>
    /// A button holds its caption on a child, so GetComponentInChildren takes the first Text found
    /// under it.
    /// </summary>
    static string Label(string button) => Named(button).GetComponentInChildren<Text>().text;

    static float Mixer(string name)
    {
        AudioManager.Instance.MasterMixer.GetFloat(name, out float value);
        return value;
    }

    [Fact]
    public void SwitchingTheLanguageTurnsTheTextsRussianAndBackAndTheChoiceOutlastsTheSystemLanguage()
    {
        // No Language key is saved yet, so the Russian system language decides the texts.
        Application.systemLanguage = SystemLanguage.Russian;
        // A stored Win makes the menu show the result ribbon, whose text is checked in both
        // languages.
        Saver.winFailStatus = WinFailStatus.Win;
        MainMenu_manager menu = Menu();
        Assert.Equal("ПОБЕДА", Text("lenta_winfail"));
        Click("SettingsButton");
        // One frame lets the opened settings panel fill its texts before they are read.
        EngineHost.Step();
        Assert.Equal("Музыка: вкл", Label("Music"));
        Assert.Equal("Звук: вкл", Text("SStext"));
        Assert.Equal("Настройки", Text("SettingsTitle"));
        // The strings are compared exactly, so the trailing space in the Russian name is part of
        // what is checked.
        Assert.Equal("Бран Чарстон ", Text("lenta_charname"));
        // With no wins yet, online mode asks for 2 more, so its bar is 2 wins.
        Assert.Equal("Победите ещё 2 раз, чтобы открыть", Text("OnlineModeCondition"));
        Assert.Same(menu.RUSspr, Named("Language").GetComponent<Image>().sprite);

        Click("Language");
        EngineHost.Step();
        // The choice is saved as the Language key, which Restart keeps.
        Assert.Equal("ENG", PlayerPrefs.GetString("Language"));
        Assert.Equal("Music: on", Label("Music"));
        Assert.Equal("Sound: on", Text("SStext"));
        Assert.Equal("Settings", Text("SettingsTitle"));
        Assert.Equal("Bran Charston", Text("lenta_charname"));
        Assert.Equal("Win 2 more fights to unlock", Text("OnlineModeCondition"));
        Assert.Equal("WIN", Text("lenta_winfail"));
        Assert.Same(menu.ENGspr, Named("Language").GetComponent<Image>().sprite);

        // The saved ENG wins over the Russian system language still set above.
        Restart();
        Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
        // With 3 wins online mode (bar 2) unlocks and champion mode asks for 7 more, so its bar is
        // 10.
        Saver.WinsCount = 3;
        Click("SettingsButton");
        // No frame passes between the clicks; the Language click switches from English back to
        // Russian.
        Click("Language");
        EngineHost.Step();
        Assert.Equal("Музыка: вкл", Label("Music"));
        Assert.Equal("Настройки", Text("SettingsTitle"));
        Assert.True(Named("OnlineMode").GetComponent<Button>().interactable);
        Assert.False(Named("Locker").activeSelf);
        Assert.Equal("Победите ещё 7 раз, чтобы открыть", Text("ChampionModeCondition"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MusicAndSoundOffMuteTheMixerShowOffAndStaySoAfterARestart()
    {
        Menu();
        // A new save starts with music at -7.77 and sound at 0 in the mixer.
        Assert.Equal(-7.77f, Mixer("musicVolume"));
        Assert.Equal(0f, Mixer("soundVolume"));
        Click("SettingsButton");
        Click("Music");
        Click("Sound");
        EngineHost.Step();
        // Off writes -80 to each exposed parameter.
        Assert.Equal(-80f, Mixer("musicVolume"));
        Assert.Equal(-80f, Mixer("soundVolume"));
        Assert.Equal("Music: off", Label("Music"));
        Assert.Equal("Sound: off", Text("SStext"));
        // SMtext shows the music state as well as the Music button.
        Assert.Equal("Music: off", Text("SMtext"));

        Restart();
        // The off state comes back from the saves when the menu starts, before the settings panel
        // is opened.
        Assert.Equal(-80f, Mixer("musicVolume"));
        Assert.Equal(-80f, Mixer("soundVolume"));
        Click("SettingsButton");
        EngineHost.Step();
        Assert.Equal("Music: off", Label("Music"));
        Assert.Equal("Sound: off", Label("Sound"));
        Click("Music");
        // Turning music on restores -7.77 at once, with no frame step.
        Assert.Equal(-7.77f, Mixer("musicVolume"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheRemoteVersionReplacesTheInstalledOneOnce()
    {
        // On a new save the installed version becomes Saver.actualVersion.
        Application.version = "1.4";
        Menu();
        Assert.Equal("1.4", (string)Saver.actualVersion);
        // The first remote actualVersion replaces the installed one; a second remote value (1.6)
        // is ignored and 1.5 stays.
        RemoteSettings.Apply(new Dictionary<string, string> { ["actualVersion"] = "1.5" });
        Assert.Equal("1.5", (string)Saver.actualVersion);
        RemoteSettings.Apply(new Dictionary<string, string> { ["actualVersion"] = "1.6" });
        Assert.Equal("1.5", (string)Saver.actualVersion);
    }

    [Fact]
    public void DebugButtonsAddGoldUnlockEveryFighterWithItsPopUpAndDeleteTheSavesRatingPaysOnce()
    {
        MainMenu_manager menu = Menu();
        Click("SettingsButton");
        // AddGold gives 5000 to an empty purse.
        Click("AddGold");
        Assert.Equal(5000, (int)Saver.money);
        int opened = Application.openedURLs.Count;
        // Two clicks on RateGame open the store page twice but pay 1000 only once: 5000 + 1000 =
        // 6000 after a second.
        Click("RateGame");
        Click("RateGame");
        EngineHost.Run(1);
        Assert.Equal(6000, (int)Saver.money);
        Assert.Equal(opened + 2, Application.openedURLs.Count);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURLs[opened]);

        Click("UnlockAllCharacters");
        // Fighters are numbered from 1 to Saver.charsCount, so the loop checks every one.
        for (int skin = 1; skin <= Saver.charsCount; skin++) Assert.True(Saver.SkinIsAvailable(skin));
        Assert.True(menu.PopupBoxerSkin.activeSelf);
        UnityArmatureComponent popUp = PopUpBoxer.instance.thisAnimator;
        // The pop-up's armature sits two levels under PopupBoxerSkin.
        Assert.Same(menu.PopupBoxerSkin.transform, popUp.transform.parent.parent);
        // Every slot's material comes from the bundle of fighter charsCount, the last one
        // unlocked.
        foreach (Transform slot in popUp.transform)
            Assert.Equal("Assets/InBundles/boxer" + Saver.charsCount + "/" + slot.name + ".mat", slot.GetComponent<MeshRenderer>().material.name);

        Click("DeleteAllSaves");
        // One frame lets MoneyController redraw its text from the cleared saves.
        EngineHost.Step();
        Assert.Equal(0, (int)Saver.money);
        Assert.False(Saver.SkinIsAvailable(2));
        Assert.Equal("0", MoneyController.instance.MoneyText.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OfferPanelsShowTheDancingStarterFighterItsPriceTheAdsWatchedAndTheInfoText()
    {
        MainMenu_manager menu = Menu();
        // Opening the starter pack panel by hand builds its dancing fighter; the step below lets
        // it start.
        menu.canvStarterPack.SetActive(true);
        EngineHost.Step();
        StarterPackBoxer dancer = Scenes.Find<StarterPackBoxer>();
        UnityArmatureComponent armature = dancer.thisAnimator;
        GameObject head = null;
        foreach (Transform slot in armature.transform) if (slot.name == "head") head = slot.gameObject;
        Assert.Equal(1, head.transform.childCount);
        // The head slot has one child and wears fighter 12's material.
        Assert.Equal("Assets/InBundles/boxer12/head.mat", head.GetComponent<MeshRenderer>().material.name);
        // The dance completes within 2.1 s and one more frame starts it again, so it loops.
        Assert.True(EngineHost.RunUntil(() => armature.animation.isCompleted, 2.1f));
        EngineHost.Step();
        Assert.False(armature.animation.isCompleted);
        Assert.Equal(CachedPrices.StarterPackPrice, Text("Price"));
        // Fresh.Start set every CachedPrices field to an empty string, so this check keeps an
        // empty cache from matching an empty text.
        Assert.NotEqual("", Text("Price"));

        // A ready placement that finishes counts one watched ad, shown as 1 / 5; ClearReady
        // afterwards keeps another ad from being ready.
        Advertisement.SetReady("rewardedVideo", ShowResult.Finished);
        AdsManager.instance.ShowRewardedAd(null, "rewardedVideo", null, null);
        Advertisement.ClearReady();
        Named("AdsChestPanel").SetActive(true);
        Assert.Equal("1 / 5", Text("AdsWatched"));

        Click("ProChestInfo");
        InformationWindow info = Scenes.Find<InformationWindow>();
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal("The pro chest holds more coins and rare fighters", info.infoText.text);
        // The font size follows the text shown: 42 for the pro chest info, 55 for the sets text.
        Assert.Equal(42, info.infoText.fontSize);
        info.ShowInfo("MenuTexts/sets");
        Assert.Equal(55, info.infoText.fontSize);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MenuPiecesFollowTheirStateFighterSpotCupCongratsTintShaderBoundsCurtain()
    {
        // A stored Fail puts the menu fighter at ResultsPosition.
        Saver.winFailStatus = WinFailStatus.Fail;
        MainMenu_manager menu = Menu();
        MenuBoxerSkin skin = MenuBoxerSkin.instance;
        Assert.Equal(skin.ResultsPosition, skin.transform.localPosition);
        Assert.True(EngineHost.RunUntil(() => skin.thisAnimator.animation.isCompleted, 2.1f));
        menu.EnableTitleScreen();
        // Within 3 s of the title screen the fighter stands at TitlePosition and its animation has
        // started again.
        EngineHost.Run(3);
        Assert.Equal(skin.TitlePosition, skin.transform.localPosition);
        Assert.False(skin.thisAnimator.animation.isCompleted);

        // A cup with no hero, then the next one with a hero: only the last cup and its hero show.
        menu.champCongrats.ShowCongrats(0, 50);
        // cups and coins are indexed by cup number, and the third argument, 7, picks the hero
        // whose avatar is avatar7.
        menu.champCongrats.ShowCongrats(1, 2500, 7);
        Assert.True(menu.champCongrats.cups[1].activeSelf && menu.champCongrats.coins[1].activeSelf);
        Assert.False(menu.champCongrats.cups[0].activeSelf || menu.champCongrats.coins[0].activeSelf);
        Assert.True(menu.champCongrats.hero.activeSelf);
        Assert.Equal("Rudi Krucker", menu.champCongrats.heroText.text);
        Assert.Equal("Assets/InBundles/avatarSelect/avatar7.png", menu.champCongrats.heroSkin.sprite.name);
        Assert.Equal("2500 coins", menu.champCongrats.moneyText.text);

        Image tinted = Named("TintedButton").GetComponent<Image>();
        tinted.color = Color.red;
        ShaderRect bar = Scenes.Find<ShaderRect>();
        // With the bar's target moved 4 units right, the material's bounds become 0.575 and 0.825
        // (0.25 wide), checked to 4 decimals.
        bar.targetRect.localPosition = new Vector3(4, 0, 0);
        EngineHost.Step();
        // After a frame the button's child text takes the image's colour.
        Assert.Equal(Color.red, tinted.GetComponentInChildren<Text>().color);
        Assert.Equal(0.575f, bar.targetMat.GetFloat("_MinX"), 4);
        Assert.Equal(0.825f, bar.targetMat.GetFloat("_MaxX"), 4);

        UnityArmatureComponent curtain = BattleFade.instance.thisAnimator;
        // The curtain's armature stays disabled until PlayCurtain.
        Assert.False(curtain.enabled);
        BattleFade.instance.PlayCurtain();
        Assert.True(curtain.enabled);
        SceneManager.LoadScene("MainMenu");
        // Loading MainMenu again keeps the same curtain instance, which disables itself within 1.6
        // s.
        Assert.Same(curtain, BattleFade.instance.thisAnimator);
        EngineHost.Run(1.6f);
        Assert.False(curtain.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TestSceneLoaderFixesTheFightersAndTheirBundles()
    {
        Menu();
        // BattleInfo and BoxerSpriteInfo exist before the loader runs, as it fills them in.
        new GameObject("BattleInfo").AddComponent<BattleInfo>();
        BoxerSpriteInfo sprites = new GameObject("BoxerSpriteInfo").AddComponent<BoxerSpriteInfo>();
        sprites.L_SkinNumber = 5;
        sprites.R_SkinNumber = 9;
        GameObject go = new GameObject("TestingBundlesLoader");
        // Adding the loader to an inactive object delays its Awake and OnEnable until
        // SetActive(true), so both skins are set before it runs.
        go.SetActive(false);
        TestingBundlesLoader loader = go.AddComponent<TestingBundlesLoader>();
        loader.playerSkin = 5;
        loader.enemySkin = 9;
        go.SetActive(true);
        // Activation fixes the fighters (no random enemy, player 5, enemy 9) and loads the shared
        // bundles, both fighters' adds and background fon1.
        Assert.False(Saver.isRandomEnemy);
        Assert.Equal(5, (int)Saver.baseSkinNum);
        Assert.Equal(9, (int)Saver.EnemySkinNum);
        BattleInfo info = BattleInfo.instance;
        AssetBundle adds = info.PlayerSkinAdds;
        Assert.Equal("main_boxers", AssetBundles_Manager.instance.allBoxers.name);
        Assert.Equal("avatars", AssetBundles_Manager.instance.avatarSmall.name);
        Assert.Equal("boxer5_adds", adds.name);
        Assert.Equal("boxer9_adds", info.EnemySkinAdds.name);
        Assert.Equal("fon1", info.Background.name);

        SceneManager.LoadScene("Battle");
        EngineHost.Run(0.5f);
        BattleController battle = BattleController.instance;
        // Whichever side the player takes, 5 and 9 land on the player's and the other side.
        Assert.Equal(5, battle.IsLeftPlayer ? battle.LeftBoxerSkin : battle.RightBoxerSkin);
        Assert.Equal(9, battle.IsLeftPlayer ? battle.RightBoxerSkin : battle.LeftBoxerSkin);
        // The battle reuses the player's adds bundle loaded before, the same object.
        Assert.Same(adds, info.PlayerSkinAdds);
        Assert.Empty(EngineHost.Exceptions);
    }
}
