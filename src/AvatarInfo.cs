/// <summary>
/// Serializable pair of an avatar number and an integer probability, editable in the inspector.
/// </summary>
[System.Serializable]
public struct AvatarInfo
{
    public int num;
    public int probability;
}
