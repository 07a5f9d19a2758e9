using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// Test set-up: the game as a new process with a new save would see it; the shared steps of the tests.
static class Fresh
{
    public static string SceneName => SceneManager.GetActiveScene().name;

    public static void Start()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Forget();
        Scenes.Install();
        UnityEngine.Random.InitState(7);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.systemLanguage = SystemLanguage.English;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.version = "1.0";
        Advertisement.ClearReady();
        Advertisement.Shown.Clear();
        NativeShare.Shared.Clear();
        // No store set up yet, no prices seen, and the store pays nothing.
        foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchase).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (FieldInfo f in typeof(CachedPrices).GetFields()) f.SetValue(null, "");
        StoreStandIn.Prices.Clear();
        StoreStandIn.Results.Clear();
        StoreStandIn.PayNextPurchase = false;
        StoreStandIn.NextReceipt = null;
    }

    // The game closed and started again: the saves stay (and what was thrown so far), everything else starts over.
    public static MainMenu_manager Restart()
    {
        Exception[] thrown = EngineHost.Exceptions.ToArray();
        EngineHost.Reset();
        EngineHost.Exceptions.AddRange(thrown);
        Forget();
        PlayerPrefs.Reload();
        return Menu();
    }

    // The game's statics as a new process has them: no singleton was created, no instance is left.
    static void Forget()
    {
        foreach (Type type in typeof(Saver).Assembly.GetTypes())
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                if (f.Name == "created" && f.FieldType == typeof(bool)) f.SetValue(null, false);
                else if (f.FieldType == type && typeof(UnityEngine.Object).IsAssignableFrom(type)) f.SetValue(null, null);
    }

    // A returning player's game: the menu opens after the first scene's first frame, then settles.
    public static MainMenu_manager Menu()
    {
        Saver.isFirstTime = false;
        Scenes.Start();
        EngineHost.Step();
        Assert.Equal("MainMenu", SceneName);
        EngineHost.Run(0.5f);
        return MainMenu_manager.instance;
    }

    // The coins every reached achievement level paid.
    public static int Paid()
    {
        int coins = 0;
        foreach (Achievement a in BattleStats.instance.AchData.allAchievements)
            for (int l = 0; l < Saver.GetAchievementLevel(a.ID); l++) coins += a.Rewards[l];
        return coins;
    }

    public static void Reach(string scene, float seconds = 15) => Assert.True(EngineHost.RunUntil(() => SceneName == scene, seconds), scene);

    // The scene's objects by name.
    public static GameObject Named(string name)
    {
        foreach (GameObject root in Scenes.Built)
            if (Named(root.transform, name) is Transform found) return found.gameObject;
        return null;
    }

    public static Transform Named(Transform t, string name)
    {
        if (t.name == name) return t;
        foreach (Transform c in t) if (Named(c, name) is Transform found) return found;
        return null;
    }

    // The player's click on a button.
    public static void Click(GameObject button) =>
        ExecuteEvents.Execute(button, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

    public static void Click(string name) => Click(Named(name));

    public static void Click(Component parent, string name) => Click(Named(parent.transform, name).gameObject);
}
