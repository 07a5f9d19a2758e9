using UnityEngine;

/// <summary>
/// The texture atlases of one DragonBones export, handed to UnityDragonBonesData.textureAtlas
/// before the data is loaded.
/// </summary>
[CreateAssetMenu(menuName = "DragonBones/Atlas")]
public class DragonBonesAtlas : ScriptableObject
{
    public DragonBones.UnityDragonBonesData.TextureAtlas[] thisAtlases;
}
