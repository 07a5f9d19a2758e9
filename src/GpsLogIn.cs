/*
 * Tints the Image on this object green while the player is signed in to Google Play Games and
 * white otherwise, checking once in Start and again in the callback of a sign-in started by
 * SignIn.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using Firebase.Analytics;
using UnityEngine.UI;

public class GpsLogIn : MonoBehaviour
{
    Image gamepad;

    public void SignInCallback(bool success)
    {
        // Returns early if the callback arrives before Start has fetched the Image.
        if (gamepad == null) {return; }
        if (success)
        {
            FirebaseAnalytics.LogEvent("Логин_в_Google_Play_по_кнопке");
            gamepad.color = new Color32(142, 214, 86, 255);
        }
        else
        {
            gamepad.color = Color.white;
        }
    }

    void Start()
    {
        gamepad = GetComponent<Image>();
        CheckAuth();
    }

    void CheckAuth()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            gamepad.color = new Color32(142, 214, 86, 255);
        }
        else
        {
            gamepad.color = Color.white;
        }
    }

    public void SignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // False requests the interactive sign-in, which may show the platform's sign-in UI.
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
        }
    }
}
