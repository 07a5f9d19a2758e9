/*
 * Checks Saver's money and fighter unlocks from the new save Fresh.Start leaves, then reloads
 * PlayerPrefs to read back what was written and how fighters sort.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Player progress kept by Saver over ObscuredPrefs.
public class PlayerProgressTests
{
    public PlayerProgressTests()
    {
        Fresh.Start();
    }

    [Fact]
    public void MoneyDoublesWithX2AndUnlockedFighterMovesBehindUnlockedOnesAcrossRestart()
    {
        Saver.AddMoney(100);
        Saver.isSpecX2Bought = true;
        Saver.AddMoney(30);
        // 100 is added before x2 is bought and 30 after it, so the 30 counts twice: 100 + 60 =
        // 160.
        Assert.Equal(160, (int)Saver.money);
        // Spent before any scene shows the money.
        Saver.money -= 60;

        Assert.False(Saver.SkinIsAvailable(30));
        Saver.MakeAvailable(30, false);

        // After the reload the 60 spent shows too: 160 - 60 = 100.
        PlayerPrefs.Reload();
        Assert.Equal(100, (int)Saver.money);
        Assert.True(Saver.SkinIsAvailable(30));
        // Fighter 1 and fighter 30 are unlocked; 30 sorts right after 1 and ahead of locked
        // fighter 2.
        Assert.Equal(2, (int)Saver.unlockedSkinsCount);
        Assert.Equal(1, Saver.GetSkinInSortPosition(0));
        Assert.Equal(30, Saver.GetSkinInSortPosition(1));
        Assert.Equal(1, Saver.GetSortingPositionForChar(30));
        Assert.Equal(2, Saver.GetSkinInSortPosition(2));
    }
}
