/// <summary>
/// How the last fight ended, as Saver stores it for the main menu. Nothing (0) is Saver's default.
/// </summary>
public enum WinFailStatus
{
    Nothing = 0,
    Win = 1,
    Fail = 2,
    Training = 3
}
