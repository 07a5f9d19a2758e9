using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day's tile in the daily reward grid.
/// </summary>
public class SimpleRewardUI : MonoBehaviour
{
    public enum DailyRewardState
    {
        CLAIMED = 0,
        UNCLAIMED_AVAILABLE = 1,
        UNCLAIMED_UNAVAILABLE = 2
    }

    public Text DayText, RewardText;
    public Image RewardImage;
    public GameObject ClaimedMark, AvailableMark;

    [HideInInspector] public int day;
    [HideInInspector] public int mult = 1;
    [HideInInspector] public SimplyReward reward;
    [HideInInspector] public int id;
    [HideInInspector] public DailyRewardState state = DailyRewardState.UNCLAIMED_UNAVAILABLE;

    public void Initialize()
    {
        DayText.text = day.ToString();
        Refresh();
    }

    /// <summary>
    /// Shows the reward (it may have been swapped after an early claim) and the state.
    /// </summary>
    public void Refresh()
    {
        RewardImage.sprite = reward.sprite;
        // Money shows its amount, other kinds their name.
        RewardText.text = reward.unit.Length == 0 ? (id * mult).ToString() : LocalizationManager.GetTermTranslation("Telnoza/" + reward.unit);
        ClaimedMark.SetActive(state == DailyRewardState.CLAIMED);
        AvailableMark.SetActive(state == DailyRewardState.UNCLAIMED_AVAILABLE);
    }
}
