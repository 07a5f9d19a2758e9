/*
 * Carries the next fight's setup in one object that outlives scene loads. Awake picks both skins
 * from Saver's flags, then the LoadBundlesAsync coroutine loads each boxer's add-on bundle from
 * streaming assets and sets IsFinished. PreDestroy unloads the bundles, and
 * GetNextBackgroundNumber deals background indices from a static shuffled pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleInfo : MonoBehaviour {
    public int PlayerSkin = 1;
    public int EnemySkin;
    public bool PlayerIsLeft = false;
    public bool IsRandomEnemy;
    public bool IsBackgroundDefined;
    public int BackgroundNumber;
    public bool IsFinished;
    public PvpNicks.NickResult EnemyNick;

    static List<int> BackgroundStack;
    public AssetBundle Background;
    public AssetBundle PlayerSkinAdds;
    public AssetBundle EnemySkinAdds;
    public static BattleInfo instance;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

            IsRandomEnemy = Saver.isRandomEnemy;
            if (!IsRandomEnemy)
            {
                PlayerIsLeft = true;
            }

            if (Saver.isChampionship)
            {
                PlayerSkin = Saver.championSkinNum;
            }
            else
            {
                PlayerSkin = Saver.baseSkinNum;
            }
            if (IsRandomEnemy)
            {
                EnemySkin = ChooseRandomSkin(PlayerSkin);
                Saver.lastEnemySkin = EnemySkin;
            }
            else
            {
                EnemySkin = Saver.EnemySkinNum;
            }
            // Hot seat is checked last so that its two saved skins replace whatever the branches
            // above chose, including a random enemy already written to lastEnemySkin.
            if (Saver.isHotSeat)
            {
                PlayerSkin = Saver.LeftPlayerSkin;
                EnemySkin = Saver.RightPlayerSkin;
                Saver.RemoveNewSign(PlayerSkin);
                Saver.RemoveNewSign(EnemySkin);
            }

            StartCoroutine("LoadBundlesAsync");
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The int upper bound of Range is exclusive, so draws run from 1 to charsCount. A draw equal
    /// to the player's skin or the last enemy's skin is redrawn by recursion; with 5 skins, player
    /// 2 and last enemy 4, only 1, 3 or 5 come back.
    /// </summary>
    public int ChooseRandomSkin(int playerSkin)
    {
        int rnd = UnityEngine.Random.Range(1, Saver.charsCount + 1);
        
        if (rnd == playerSkin || rnd == Saver.lastEnemySkin)
        {
            rnd = ChooseRandomSkin(playerSkin);
        }
        
        
        return rnd;     
    }

    IEnumerator LoadBundlesAsync()
    {
        yield return 0;
        AssetBundleCreateRequest request;

        // Bundles already assigned are kept. The enemy bundle is skipped when EnemySkin is 0 or
        // less, and IsFinished is still set with EnemySkinAdds null.
        if (PlayerSkinAdds == null)
        {
            request = AssetBundle.LoadFromFileAsync(System.IO.Path.Combine(Application.streamingAssetsPath, "boxers/boxer" + PlayerSkin.ToString() + "_adds"));
            while (!request.isDone)
            {
                yield return 0;
            }
            PlayerSkinAdds = request.assetBundle;
        }
        if (EnemySkinAdds == null && EnemySkin > 0)
        {
            request = AssetBundle.LoadFromFileAsync(System.IO.Path.Combine(Application.streamingAssetsPath, "boxers/boxer" + EnemySkin.ToString() + "_adds"));
            while (!request.isDone)
            {
                yield return 0;
            }
            EnemySkinAdds = request.assetBundle;
        }
        IsFinished = true;
    }

    public void PreDestroy()
    {
        if (Background != null)
        {
            // Unload(false) frees the bundle but leaves objects already loaded from it in memory,
            // and the fields keep their references.
            Background.Unload(false);
        }
        if (PlayerSkinAdds != null)
        {
            PlayerSkinAdds.Unload(false);
        }
        if (EnemySkinAdds != null)
        {
            EnemySkinAdds.Unload(false);
        }
    }

    /// <summary>
    /// An empty pool is refilled with 0 to 8 and shuffled by swapping each slot with a random one.
    /// Each call then pops the front, so all nine values appear once before any repeats. Because
    /// the list is static, the order carries across battles.
    /// </summary>
    public int GetNextBackgroundNumber ()
    {
        if (BackgroundStack == null)
        {
            BackgroundStack = new List<int>();
        }

        int count = 9;
        if (BackgroundStack.Count == 0)
        {
            for(int i = 0; i < count; i++)
            {
                BackgroundStack.Add(i);                
            }

            for(int i = 0; i < count; i++)
            {
                int rndIndex = UnityEngine.Random.Range(0, count);
                int tmp = BackgroundStack[rndIndex];
                BackgroundStack[rndIndex] = BackgroundStack[i];
                BackgroundStack[i] = tmp;
            }
        }

        int RetVal = BackgroundStack[0];
        BackgroundStack.RemoveAt(0);

        return RetVal;
    }
}
