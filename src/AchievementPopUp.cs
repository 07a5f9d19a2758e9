using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pop-up for a reached achievement level: its icon, the level and the coins it paid.
/// </summary>
public class AchievementPopUp : MonoBehaviour
{
    public AchievementEnum thisAchievement;
    public Image Icon;
    public Sprite[] Icons;
    public Text LevelText, RewardText;

    void Start()
    {
        int level = Saver.GetAchievementLevel(thisAchievement);
        Achievement ach = BattleStats.instance.AchData.allAchievements[(int)thisAchievement];
        Icon.sprite = Icons[(int)thisAchievement];
        LevelText.text = level + " / " + ach.Levels.Length;
        // Level n was paid Rewards[n - 1], times the x2 multiplier as AddMoney pays it.
        RewardText.text = "+" + (ach.Rewards[Mathf.Max(level - 1, 0)] * Saver.SpecX2Mult);
    }
}
