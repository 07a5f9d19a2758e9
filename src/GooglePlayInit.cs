/*
 * Sets up Google Play Games with a default client configuration and debug logging, makes it the
 * active social platform, and tries a sign-in at start, logging an analytics event when it
 * succeeds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using Firebase.Analytics;
using GooglePlayGames.BasicApi;

public class GooglePlayInit : MonoBehaviour
{
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // The true argument asks for a silent sign-in with no sign-in UI.
        PlayGamesPlatform.Instance.Authenticate(SignInCallback, true);
    }

    public void SignInCallback(bool success)
    {
        if (success)
        {
            Debug.Log("GPS silence Signed in!");
            FirebaseAnalytics.LogEvent("Тихий_Логин_в_Google_Play");
        }
        else
        {
            Debug.Log("GPS silence Sign-in failed...");
        }
    }
}
