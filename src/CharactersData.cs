using System;
using UnityEngine;

/// <summary>
/// How each fighter is unlocked; allCharacters is indexed by skin number minus one.
/// </summary>
[CreateAssetMenu(menuName = "Data/Characters")]
public class CharactersData : ScriptableObject
{
    public Character[] allCharacters;

    [Serializable]
    public class Character
    {
        public BuySkinMethod UnlockMethod;
        public int CreditPrice;
    }
}
