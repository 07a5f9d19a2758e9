/*
 * Serializable coin entry pairing a prefab with integer probability and reward values.
 */
using UnityEngine;

[System.Serializable]
public struct CoinInfo
{
    public GameObject prefab;
    public int probability;
    public int reward;
}
