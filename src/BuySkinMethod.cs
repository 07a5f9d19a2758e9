/// <summary>
/// Options for how a skin is obtained, each given an explicit number from 0 to 9.
/// </summary>
public enum BuySkinMethod
{
    CreditsAndReal = 0,
    Real = 1,
    Videos = 2,
    UnlockTip1 = 3,
    UnlockTip2 = 4,
    UnlockTip3 = 5,
    UnlockTip4 = 6,
    UnlockTip5 = 7,
    UnlockTip6 = 8,
    UnlockTip7 = 9
}
