using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

/// <summary>
/// Shows video ads through Unity Ads and raises the caller's event for the result; kept across
/// scenes, first instance only.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public string GameId;

    public static AdsManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(GameId);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A placement that isn't ready counts as failed. Null events are skipped.
    /// </summary>
    public void ShowRewardedAd(UnityEvent onSkipped, string placement, UnityEvent onFailed, UnityEvent onFinished)
    {
        if (!Advertisement.IsReady(placement))
        {
            Raise(onFailed);
            return;
        }
        Advertisement.Show(placement, new ShowOptions
        {
            resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        Saver.AdsWatched++;
                        Raise(onFinished);
                        break;
                    case ShowResult.Skipped:
                        Raise(onSkipped);
                        break;
                    default:
                        Raise(onFailed);
                        break;
                }
            }
        });
    }

    static void Raise(UnityEvent e)
    {
        if (e != null) e.Invoke();
    }
}
