/// <summary>
/// BattleStats panel numbers below the achievement panels (which start at 6).
/// </summary>
public enum StatisticsEnum
{
    headHit = 0,
    firstHit = 1,
    combo = 2,
    fatality = 3
}
