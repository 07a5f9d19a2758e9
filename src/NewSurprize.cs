using UnityEngine;

/// <summary>
/// After-fight surprise: opens the offer that the bonus rotation shows now.
/// </summary>
public class NewSurprize : MonoBehaviour
{
    public static NewSurprize instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowPopUps()
    {
        if (BonusManager.instance != null) BonusManager.instance.ShowBonusUI();
    }
}
