// The menu's achievements, Play Games sign-in, settings, language and extras.
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The achievements canvas starts hidden, and its panel gets one row per achievement.
    /// </summary>
    static partial void MenuAchievements(MainMenu_manager menu)
    {
        Transform ui = menu.transform;
        GameObject canvas = Go(ui, "AchievementsCanvas");
        canvas.SetActive(false);
        menu.AchievesPanel = Go(canvas.transform, "AchievesPanel");
        AchievementsPanel(menu.AchievesPanel);
        Button open = Clickable(ui, "AchievementsButton", menu.LoadAchievmentsScene);
        menu.AchievesNewIcon = Add<NewAchievemenNote>(Go(open.transform, "NewMark"));
        menu.gpsLogIn = Add<GpsLogIn>(Go(ui, "GpsLogIn"));
        // A null name puts the button on the sign-in object itself.
        Clickable(menu.gpsLogIn.transform, null, menu.gpsLogIn.SignIn);
        GoogleAchievementsUI google = Add<GoogleAchievementsUI>(Go(ui, "GoogleAchievements"));
        google.googleAchieves = Clickable(google.transform, null, google.ShowGoogleAchievesUI);
    }

    static void AchievementsPanel(GameObject panel)
    {
        // Takes BattleStats.instance's AchData, so BattleStats must exist before the menu is
        // built.
        AchievementsManager manager = Add<AchievementsManager>(panel);
        manager.AchData = BattleStats.instance.AchData;
        manager.LevelTexts = new List<Text>();
        manager.ProgressTexts = new List<Text>();
        manager.NewMarks = new List<GameObject>();
        // Enum.GetValues returns the values in value order. The three lists stay index-aligned, so
        // entry i of each belongs to the same achievement.
        foreach (AchievementEnum id in Enum.GetValues(typeof(AchievementEnum)))
        {
            Transform row = Go(panel.transform, id.ToString()).transform;
            manager.LevelTexts.Add(Go(row, "Level", typeof(Text)).GetComponent<Text>());
            manager.ProgressTexts.Add(Go(row, "Progress", typeof(Text)).GetComponent<Text>());
            manager.NewMarks.Add(Go(row, "New", typeof(Image)));
        }
    }

    static partial void MenuSettings(MainMenu_manager menu)
    {
        Transform ui = menu.transform;
        menu.SettingsButton = Clickable(ui, "SettingsButton", menu.EnableCanvasNastroi).gameObject;
        GameObject settings = Go(ui, "settingsPanel");
        Set(menu, "settingsPanel", settings);
        tryChangeTerm terms = Add<tryChangeTerm>(settings);
        // Clickable returns the button, and the localized label is its child.
        terms.locMusic = Add<Localize>(Go(Clickable(settings.transform, "Music", terms.changeTermMusic).transform, "Label", typeof(Text)));
        terms.locSound = Add<Localize>(Go(Clickable(settings.transform, "Sound", terms.changeTermSound).transform, "Label", typeof(Text)));
        // Sound text comes first, then music text.
        menu.VolumeTexts = new List<Text> { Special(settings.transform, "SStext"), Special(settings.transform, "SMtext") };
        LangText title = Add<LangText>(Go(settings.transform, "SettingsTitle", typeof(Text)));
        title.eng_text = "Settings";
        title.rus_text = "Настройки";
        // Listeners run in the order they were added, so SwitchLanguage changes the language
        // before the title's SetText runs.
        Button lang = Clickable(settings.transform, "Language", menu.SwitchLanguage);
        lang.onClick.AddListener(title.SetText);
        Set(menu, "LangImage", Add<Image>(lang.gameObject));
        // Blank sprites, told apart only by their names.
        menu.ENGspr = new Sprite { name = "flag_eng" };
        menu.RUSspr = new Sprite { name = "flag_rus" };
        Clickable(settings.transform, "Close", menu.DisableCanvasNastroi);
        Clickable(settings.transform, "RateGame", menu.RateGame);
        Clickable(settings.transform, "DeleteAllSaves", menu.DeleteAllSaves);
        Clickable(settings.transform, "UnlockAllCharacters", menu.UnlockAllCharacters);
        Clickable(settings.transform, "AddGold", menu.AddGold);

        // Modes that open after some wins (child 1 is the lock, its child 0 the condition).
        menu.UnlockableModes = new List<UnlockModeForWins>();
        // Online unlocks at 3 wins and the championship at 10, and each mode's button calls its
        // choose handler.
        foreach ((string name, int wins, UnityAction choose) in new (string, int, UnityAction)[] { ("OnlineMode", 3, menu.ChoiceOnlinePVP), ("ChampionMode", 10, menu.ChoiceChampionMode) })
        {
            UnlockModeForWins mode = Add<UnlockModeForWins>(Clickable(ui, name, choose).gameObject);
            mode.WinsToUnlock = wins;
            Go(mode.transform, "Label", typeof(Text));
            Go(Go(mode.transform, "Locker").transform, name + "Condition", typeof(Text));
            menu.UnlockableModes.Add(mode);
        }
        Special(ui, "lenta_charname");
        Special(ui, "lenta_chardescr");
        menu.winFailePanel = Go(ui, "winFailePanel");
        menu.WinPanel = Go(menu.winFailePanel.transform, "WinPanel");
        Special(menu.WinPanel.transform, "lenta_winfail");
        // Runs last because it uses canvStarterPack, which MenuBonuses fills.
        MenuExtras(menu);
    }

    static void MenuExtras(MainMenu_manager menu)
    {
        Transform ui = menu.transform;
        // The new-fighter pop-up (MenuShop) and the starter-pack offer (MenuBonuses) are built already.
        StarterPackBoxer dancer = Add<StarterPackBoxer>(Go(menu.canvStarterPack.transform, "StarterPackBoxer"));
        // The starter-pack dancer uses skin 12 and dance 1.
        dancer.skinNum = 12;
        dancer.danceNumber = 1;
        dancer.Scale = Vector3.one;
        dancer.HelmSprite = Prefab("StarterHelm", typeof(SpriteRenderer));
        Add<ItemPriceText>(Go(menu.canvStarterPack.transform, "Price", typeof(Text))).prodictID = "specialpack";

        // The Text and the Localize share one object, and the window starts hidden.
        InformationWindow info = Add<InformationWindow>(Go(ui, "InformationWindow", typeof(Text)));
        info.infoText = info.GetComponent<Text>();
        info.info = Add<Localize>(info.gameObject);
        info.gameObject.SetActive(false);
        Clickable(ui, "ProChestInfo", () => info.ShowInfo("MenuTexts/infoProfiChest"));

        GameObject adsChest = Go(ui, "AdsChestPanel");
        adsChest.SetActive(false);
        // The ads chest panel counts toward 5 watched videos and starts hidden.
        Add<VideoAdsWatched>(Go(adsChest.transform, "AdsWatched", typeof(Text))).NeededToOpen = 5;

        // A tinted button whose label takes the button's colour; a bar that feeds its shader its extent.
        Image tinted = Go(ui, "TintedButton", typeof(Image)).GetComponent<Image>();
        // Full red and 0.8 green with no blue give an orange-yellow tint, which the label below
        // takes.
        tinted.color = new Color(1, 0.8f, 0);
        Add<ColorToParent>(Go(tinted.transform, "Label", typeof(Text)));
        ShaderRect bar = Add<ShaderRect>(Go(ui, "ShaderBar"));
        bar.targetMat = new Material { name = "BarMaterial" };
        bar.ReferencedRect = (RectTransform)Go(ui, "Screen", typeof(RectTransform)).transform;
        bar.targetRect = (RectTransform)Go(bar.ReferencedRect, "Fill", typeof(RectTransform)).transform;
        // The screen rect is 20 by 10 and the fill inside it is 5 by 1.
        bar.ReferencedRect.sizeDelta = new Vector2(20, 10);
        bar.targetRect.sizeDelta = new Vector2(5, 1);
    }

    static Text Special(Transform parent, string name)
    {
        // special_name is the object's own name, and the Text is returned for lists such as
        // VolumeTexts.
        SpecialLangText label = Add<SpecialLangText>(Go(parent, name, typeof(Text)));
        label.special_name = name;
        return label.GetComponent<Text>();
    }

    // A button on its own object (or on parent itself when name is null) calling the handlers its OnClick names.
    static Button Clickable(Transform parent, string name, params UnityAction[] onClick)
    {
        // A given name creates a child with an Image. Handlers are added in argument order, and
        // that is the order they run on click.
        Button button = Add<Button>(name == null ? parent.gameObject : Go(parent, name, typeof(Image)));
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button;
    }
}
