using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The money label. Saver hands it each new total; winMoneyAnim pays the pending win through Saver.
/// </summary>
public class MoneyController : MonoBehaviour
{
    public Text MoneyText;
    public int currentWinCount;

    public static MoneyController instance;

    void Awake()
    {
        instance = this;
        MoneyText.text = Saver.money.ToString();
    }

    public void Inc(int total)
    {
        MoneyText.text = total.ToString();
        if (AudioPlayer.Instance != null) AudioPlayer.Instance.PlayCoins();
    }

    public void Dec(int total)
    {
        MoneyText.text = total.ToString();
    }

    /// <summary>
    /// Pays currentWinCount once (AddMoney applies the x2 multiplier and calls Inc).
    /// </summary>
    public void winMoneyAnim()
    {
        Saver.AddMoney(currentWinCount);
        currentWinCount = 0;
    }
}
