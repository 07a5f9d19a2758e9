using UnityEngine;

/// <summary>
/// What the finishing-move scene needs from the fight, kept across that scene load (EndScene and
/// PauseButton destroy it). R_ is the winner (skin, damage levels 0-7), L_ the loser; Background is
/// the arena, 0-based. Only the first instance survives.
/// </summary>
public class BoxerSpriteInfo : MonoBehaviour
{
    public static BoxerSpriteInfo instance;

    public int R_SkinNumber, L_SkinNumber;
    public int R_Nose, R_R_Eye, R_L_Eye, R_Mouth, R_Body_Damage;
    public int L_Nose, L_R_Eye, L_L_Eye, L_Mouth, L_Body_Damage;
    public bool IsPlayerWon, PlayerIsLeft, IsHotSeat, SkipToFatality;
    public int Background;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
