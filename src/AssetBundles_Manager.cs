using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start of the game: loads the shared bundles once and keeps them across scenes, then opens the
/// first scene to play (the tutorial fight for a new player, else the main menu).
/// </summary>
public class AssetBundles_Manager : MonoBehaviour
{
    public AssetBundle allBoxers;
    public AssetBundle avatarSmall;
    public AssetBundle avatarsVS;
    public AssetBundle avatarSelect;

    public static AssetBundles_Manager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            allBoxers = Load("main_boxers");
            avatarSmall = Load("avatars");
            avatarsVS = Load("avatarversus");
            avatarSelect = Load("avatarselect");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (instance != this) return;
        string first = "MainMenu";
        // The first fight ever is the tutorial: a random enemy, as the PC mode sets it up;
        // MainMenu_manager then treats its win as the end of the tutorial.
        if (Saver.isFirstTime)
        {
            Saver.isRandomEnemy = true;
            Saver.isHotSeat = false;
            Saver.isChampionship = false;
            first = "SideChoice";
        }
        if (SceneManager.GetActiveScene().name != first) SceneManager.LoadScene(first);
    }

    AssetBundle Load(string file)
    {
        return AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, file));
    }
}
