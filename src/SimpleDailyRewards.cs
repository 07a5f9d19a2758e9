using UnityEngine;

[CreateAssetMenu(menuName = "Rewards/Hero")]
public class SimpleHeroDaily : SimplyReward
{
    public override void ClaimReward(int id)
    {
        // For hero rewards, id is the skin id to unlock.
        Saver.MakeAvailable(id, true);
        Debug.Log("Hero claimed");
    }
}

[CreateAssetMenu(menuName = "Rewards/Money")]
public class SimpleMoneyDaily : SimplyReward
{
    public override void ClaimReward(int id)
    {
        // For money rewards, id is the coin amount.
        Saver.AddMoney(id);
        Debug.Log("Reward money " + id);
    }
}

[CreateAssetMenu(menuName = "Rewards/Chest")]
public class SimpleRouletteDaily : SimplyReward
{
    // Set by SimpleDailyReward.Start from its scene.
    public static RouletteController[] roulette;

    public override void ClaimReward(int id)
    {
        // For chest rewards, id picks the roulette to spin.
        roulette[id].RouletteStart();
    }
}
