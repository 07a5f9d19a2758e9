// Stand-in for the Google Play Games plugin's PlayGamesPlatform (sign-in and achievements; not available here).
// Sign-in fails unless a test sets SignInSucceeds; achievements reported while signed in are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;
        /// <summary>Test-facing: whether a sign-in attempt succeeds (default false).</summary>
        public static bool SignInSucceeds;

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(new PlayGamesClientConfiguration())); } }

        readonly LocalUser user = new LocalUser();
        /// <summary>Sign-in attempts in order: true for a silent one.</summary>
        public readonly List<bool> SignInAttempts = new List<bool>();
        public readonly List<KeyValuePair<string, double>> ReportedProgress = new List<KeyValuePair<string, double>>();
        public readonly List<KeyValuePair<string, int>> Increments = new List<KeyValuePair<string, int>>();
        public int AchievementsUIShown;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            EngineHost.Resetting -= Forget;
            EngineHost.Resetting += Forget;
        }

        // A reset of the engine starts over as a new run of the game would: no platform, signed out.
        static void Forget()
        {
            instance = null;
            SignInSucceeds = false;
            Social.Active = null;
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null) instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            SignInAttempts.Add(silent);
            if (!user.authenticated) user.SetAuthenticated(SignInSucceeds);
            if (DebugLogEnabled) Debug.Log("PlayGames sign-in " + (user.authenticated ? "succeeded" : "failed"));
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) ReportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
            callback?.Invoke(user.authenticated);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (user.authenticated) Increments.Add(new KeyValuePair<string, int>(achievementID, steps));
            callback?.Invoke(user.authenticated);
        }

        public void ShowAchievementsUI()
        {
            if (user.authenticated) AchievementsUIShown++;
        }
    }
}
