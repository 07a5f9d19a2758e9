/*
 * Keeps the achievements button enabled only while the local user is signed in, checking every
 * frame, and opens the Google Play Games achievements screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.UI;

public class GoogleAchievementsUI : MonoBehaviour
{
    public Button googleAchieves;

    private void Update()
    {
        googleAchieves.interactable = Social.localUser.authenticated;
    }

    public void ShowGoogleAchievesUI()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
    }
}
