/// <summary>
/// BattleStats panel numbers below the achievement panels (which start at 6).
/// </summary>
public enum StatisticsEnum
{
    fatality = 3
}
