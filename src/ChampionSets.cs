/// <summary>
/// Serializable wrapper around an int array, so an array of these shows nested int arrays in the
/// Unity inspector.
/// </summary>
[System.Serializable]
public struct ChampionSets
{
    public int[] set;
}
