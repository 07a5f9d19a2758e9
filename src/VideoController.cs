/*
 * Plays a local video file into a RawImage through a RenderTexture and lets the player share that
 * file. Load takes the path, adds a VideoPlayer, wires its frame, error and prepare events, starts
 * preparation and plays unless an error is already flagged. Either the first ready frame or
 * finished preparation makes shareButton interactable. ShareVideo hands the same path to
 * NativeShare and sets isShared, which the next FixedUpdate turns into one
 * FatalityAnimationController.instance.EndScene call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoController : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    private RenderTexture renderTexture;
    public Button shareButton;
    bool loadingError = false;
    private bool downloaded;
    string url = string.Empty;
    bool prepared = true;
    bool isShared = false;
    RawImage img;

    private void PlayVideo()
    {
        if (CanShow())
            videoPlayer.Play();
    }
    public bool CanShow()
    {
        Debug.Log("canShow");
        if (loadingError)
            return false;

        if (!downloaded)
            return false;
        return true;
    }

    public void ShareVideo()
    {
        new NativeShare()
        .AddFile(url)
        .SetText("https://play.google.com/store/apps/details?id=com.SymeLia.Punchmasters")
        .Share();
        isShared = true;
    }
    public void Load(string link)
    {
        url = link;
        // Each call adds another VideoPlayer component to this object.
        videoPlayer = gameObject.AddComponent<VideoPlayer>();
        videoPlayer.playOnAwake = false;
        videoPlayer.renderMode = VideoRenderMode.RenderTexture;
        videoPlayer.url = url;
        videoPlayer.frame = 1;
        videoPlayer.isLooping = true;
        // The 540x304 texture with a 24-bit depth buffer is created on the first Load and reused
        // afterwards.
        if (renderTexture == null)
            renderTexture = new RenderTexture(540, 304, 24);

        img = videoPlayer.gameObject.GetComponent<RawImage>();
        img.texture = renderTexture;
        videoPlayer.targetTexture = renderTexture;
        videoPlayer.frameReady += FrameReady;
        videoPlayer.errorReceived += ErrorReceived;
        videoPlayer.prepareCompleted += ShowButton;
        videoPlayer.Prepare();
        Debug.Log("prepareVideo");
        // Set before preparation ends, so CanShow here depends only on loadingError.
        downloaded = true;
        PlayVideo();
    }

    private void Start()
    {
        img = GetComponent<RawImage>();
        StartCoroutine(FadeIn());
        Debug.Log("playVideo");
    }

    void FrameReady(VideoPlayer videoPlayer, long id)
    {
        prepared = true;
        shareButton.interactable = true;
    }

    void ShowButton(VideoPlayer videoPlayer)
    {
        prepared = true;
        shareButton.interactable = true;
    }

    void ErrorReceived(VideoPlayer videoPlayer, string message)
    {
        loadingError = true;
    }

    void FixedUpdate()
    {
        if (isShared)
        {
            FatalityAnimationController.instance.EndScene();
            isShared = false;
        }
    }

    IEnumerator FadeIn()
    {
        // Alpha rises by twice the frame time per frame, reaching 1 after about half a second.
        for (float i = 0; i <= 1; i += Time.deltaTime * 2)
        {
            img.color = new Color(1, 1, 1, i);
            yield return null;
        }
        yield break;
    }
}
