using System;
using UnityEngine;

/// <summary>
/// One achievement: Levels are the score thresholds, Rewards the coins paid for each level.
/// </summary>
[Serializable]
public class Achievement
{
    public AchievementEnum ID;
    public int[] Levels;
    public int[] Rewards;
    [HideInInspector]
    public bool hasNewLevel;
}
