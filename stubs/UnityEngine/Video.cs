// Stand-in for UnityEngine.Video's VideoPlayer (Unity isn't available here). No picture is decoded:
// Prepare checks that the file at url exists and reports, on the next frame, prepareCompleted or errorReceived.
using System;
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoRenderMode { RenderTexture }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);

        public event EventHandler prepareCompleted;
        public event ErrorEventHandler errorReceived;
        public event FrameReadyEventHandler frameReady;

        public string url;
        public bool playOnAwake = true;
        public bool isLooping;
        public long frame = -1;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        bool preparing, playWhenPrepared;

        public void Prepare()
        {
            if (preparing || isPrepared) return;
            preparing = true;
            EngineHost.Tickers += FinishPrepare;
        }

        void FinishPrepare(float deltaTime)
        {
            EngineHost.Tickers -= FinishPrepare;
            preparing = false;
            if (this == null) return;
            if (!string.IsNullOrEmpty(url) && File.Exists(url))
            {
                isPrepared = true;
                isPlaying = playWhenPrepared;
                prepareCompleted?.Invoke(this);
            }
            else
            {
                playWhenPrepared = false;
                errorReceived?.Invoke(this, "Cannot read file " + url);
            }
        }

        public void Play()
        {
            if (isPrepared) isPlaying = true;
            else { playWhenPrepared = true; Prepare(); }
        }
    }
}
