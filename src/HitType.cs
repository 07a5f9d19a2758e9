/// <summary>
/// What a punch did, for the phrase shown above the boxer.
/// </summary>
public enum HitType
{
    Head = 0,
    Body = 1,
    Miss = 2
}
