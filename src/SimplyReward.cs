using UnityEngine;

/// <summary>
/// A daily reward kind. unit is "" for money, "hero" or "chest"; id's meaning is up to the kind.
/// </summary>
public abstract class SimplyReward : ScriptableObject
{
    public string unit = string.Empty;
    public Sprite sprite;

    public abstract void ClaimReward(int id);
}
