using UnityEngine;

/// <summary>
/// All achievements, indexed by AchievementEnum.
/// </summary>
[CreateAssetMenu(menuName = "Data/Achievements")]
public class AchievementsData : ScriptableObject
{
    public Achievement[] allAchievements;
}
