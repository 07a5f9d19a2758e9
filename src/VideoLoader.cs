/*
 * Downloads a video matching the two current boxer skins into persistent storage and hands it to a
 * VideoController. Start builds the URL from R_SkinNumber and L_SkinNumber and starts an
 * asynchronous WebClient download to fatality.mp4. The completion callback only sets downloaded,
 * and the next FixedUpdate calls vc.Load once and clears the flag.
 */
using System;
using System.ComponentModel;
using System.Net;
using UnityEngine;
using UnityEngine.Video;

public class VideoLoader : MonoBehaviour
{
    public VideoController vc;
    string saveFolder;
    private string url;
    private bool downloaded;
    private string fileName = "/fatality.mp4";

    private void Start()
    {
        if (string.IsNullOrEmpty(saveFolder))
            saveFolder = Application.persistentDataPath;
        // For R_SkinNumber 2 and L_SkinNumber 5, the file part is p2e5.mp4.
        url = "http://videos.example/Videos/p" + BoxerSpriteInfo.instance.R_SkinNumber + 
            "e" + BoxerSpriteInfo.instance.L_SkinNumber + ".mp4";
        DownloadFile(url, saveFolder + fileName);
    }

    private void DownloadFile(string link, string file)
    {
        WebClient client = new WebClient();
        client.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);
        client.DownloadFileAsync(new System.Uri(url), file);
    }

    private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        ((WebClient)sender).Dispose();
        // On failure downloaded stays false, so vc.Load is never called and the error is only
        // logged.
        if (e.Error == null)
        {
            downloaded = true;
            Debug.Log("downloaded");
        }
        Debug.Log(e.Error);
    }

    void FixedUpdate()
    {
        if (downloaded)
        {
            vc.Load(saveFolder + fileName);
            downloaded = false;
        }
    }
}
