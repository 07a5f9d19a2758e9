/// <summary>
/// Assigns each achievement an explicit integer from 0 to 21, so each name keeps its number even if
/// the entries are reordered.
/// </summary>
public enum AchievementEnum
{
    Winner = 0,
    Gladiator = 1,
    FirstBlood = 2,
    Champion1 = 3,
    Champion2 = 4,
    Champion3 = 5,
    Champion4 = 6,
    Fatality = 7,
    NoMisses = 8,
    Dominator = 9,
    Master = 10,
    AllBacks = 11,
    Collector = 12,
    Unbreakable = 13,
    OpenChests = 14,
    Invulnerable = 15,
    Crusher = 16,
    NonAchiever = 17,
    Destroyer = 18,
    Sufferer = 19,
    Terminator = 20,
    TrainingDummies = 21
}
