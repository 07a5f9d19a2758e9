/*
 * Sets up a battle from the inspector skin numbers in Awake. It stores both skins in Saver with
 * random enemy selection off, opens the boxer and avatar bundles from StreamingAssets, and loads
 * each side's extra bundle and the fon1 background into BattleInfo.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class TestingBundlesLoader : MonoBehaviour
{
    public int playerSkin;
    public int enemySkin;

    private void Awake()
    {
        Saver.isRandomEnemy = false;
        Saver.EnemySkinNum = enemySkin;
        Saver.baseSkinNum = playerSkin;

        AssetBundles_Manager.instance.allBoxers = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "main_boxers"));
        AssetBundles_Manager.instance.avatarSmall = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "avatars"));

        // The extra bundles follow BoxerSpriteInfo.instance L_SkinNumber and R_SkinNumber rather
        // than playerSkin and enemySkin; L_SkinNumber 4 loads boxers/boxer4_adds.
        BattleInfo.instance.PlayerSkinAdds = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "boxers/boxer" + BoxerSpriteInfo.instance.L_SkinNumber + "_adds"));
        BattleInfo.instance.EnemySkinAdds = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "boxers/boxer" + BoxerSpriteInfo.instance.R_SkinNumber + "_adds"));
        BattleInfo.instance.Background = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, "background/fon1"));

        BattleInfo.instance.PlayerSkin = playerSkin;
        BattleInfo.instance.EnemySkin = enemySkin;
    }
}
