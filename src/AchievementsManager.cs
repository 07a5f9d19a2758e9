using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievements panel: each achievement's level and progress (lists indexed by
/// AchievementEnum); new levels are marked once and then count as seen, and the menu's mark goes.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
    public AchievementsData AchData;
    public List<Text> LevelTexts;
    public List<Text> ProgressTexts;
    public List<GameObject> NewMarks;

    public void Init()
    {
        string news = Saver.achievesNew;
        foreach (Achievement ach in AchData.allAchievements)
        {
            int i = (int)ach.ID;
            int level = Saver.GetAchievementLevel(ach.ID);
            int score = Saver.GetAchievementScore(ach.ID);
            LevelTexts[i].text = level + " / " + ach.Levels.Length;
            // Past the last level only the score is left to show.
            ProgressTexts[i].text = level < ach.Levels.Length ? score + " / " + ach.Levels[level] : score.ToString();
            bool isNew = news[i] == '1' || ach.hasNewLevel;
            NewMarks[i].SetActive(isNew);
            if (isNew)
            {
                Saver.SetNewAchieve(i, false);
                ach.hasNewLevel = false;
            }
        }
        // Shown: the news counts as seen, as leaving the Achievements scene (LoadMainScene) does.
        PlayerPrefs.DeleteKey("NewAchievement");
        MainMenu_manager.instance.AchievesNewIcon.UpdateImage();
    }
}
