using UnityEngine;

/// <summary>
/// Persistent music player; like AudioPlayer, only the first instance survives scene loads and
/// becomes Instance.
/// </summary>
public class AudioPlayerMusic : MonoBehaviour
{
    public static AudioPlayerMusic Instance;

    private AudioSource audioSource;

    public AudioClip LobbyMusic;

    private static bool created = false;

    void Awake()
    {
        if (!created)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
            Instance = this;
        }
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Lobby music already on is left running, so coming back to the menu doesn't restart it.
    /// </summary>
    public void PlayLobbyMusic()
    {
        if (audioSource.clip == LobbyMusic) return;
        audioSource.clip = LobbyMusic;
        audioSource.Play();
    }
}
