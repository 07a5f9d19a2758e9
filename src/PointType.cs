/// <summary>
/// What a roulette tile pays: coins or a fighter.
/// </summary>
public enum PointType
{
    Coin = 0,
    Character = 1
}
