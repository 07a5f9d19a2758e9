using System.Reflection;
using UnityEngine;

// Test set-up: the game as a new process with a new save would see it.
static class Fresh
{
    public static void Start()
    {
        EngineHost.Reset();
        EngineHost.Exceptions.Clear();
        PlayerPrefs.DeleteAll();
        foreach (var type in typeof(Saver).Assembly.GetTypes())
        {
            var created = type.GetField("created", BindingFlags.NonPublic | BindingFlags.Static);
            if (created != null && created.FieldType == typeof(bool)) created.SetValue(null, false);
        }
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.systemLanguage = SystemLanguage.English;
    }
}
