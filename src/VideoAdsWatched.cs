using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows watched ads against the required count, e.g. "3 / 5".
/// </summary>
public class VideoAdsWatched : MonoBehaviour
{

    public int NeededToOpen;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().text = Saver.AdsWatched + " / " + NeededToOpen;
    }

    /// <summary>
    /// Updates again on each enable, so the count is current when the panel is reopened.
    /// </summary>
    private void OnEnable()
    {
        GetComponent<Text>().text = Saver.AdsWatched + " / " + NeededToOpen;
    }
}
