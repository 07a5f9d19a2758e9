// The finishing-move scene's video part (VideoLoader, the panel's share and close buttons) and the timed extras
// of the pre-finish and finishing moves (FatalityAdditions targets, SoundAdditions, PrefatalityHitSound).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The VideoController is searched for under the finishing-move controller, and the share and
    /// close buttons go on that controller's parent.
    /// </summary>
    static partial void FatalityVideo(FatalityAnimationController fatality)
    {
        Transform t = fatality.transform;
        VideoController vc = Find<VideoController>(t);
        Button share = Add<Button>(Go(vc.transform.parent, "ShareButton"));
        // Share starts disabled, and the video controller holds the button through shareButton.
        share.interactable = false;
        share.onClick.AddListener(vc.ShareVideo);
        vc.shareButton = share;
        Clickable(vc.transform.parent, "CloseButton", fatality.EndScene);
        Add<VideoLoader>(Go(t, "VideoLoader")).vc = vc;

        // Each addition gets a single hidden child, and its ObjectsToShow list is replaced by one
        // entry that shows that child at the given time.
        foreach (FatalityAdditions adds in fatality.PreFatalityStartAddon) Extra(adds, "Sweat", 0.5f);
        foreach (FatalityAdditions adds in fatality.PreFatalityIdleAddon) Extra(adds, "Wobble", 0.3f);
        // The hit sound component sits on the Hit object, which is shown at 0.4.
        foreach (FatalityAdditions adds in fatality.PreFatalityEnd1Addon) Add<PrefatalityHitSound>(Extra(adds, "Hit", 0.4f));
        foreach (FatalityAdditions adds in fatality.PreFatalityEnd2Addon) Extra(adds, "Fall", 0.6f);
        foreach (FatalityAdditions adds in fatality.FatalityAddsArray) Extra(adds, "Blood", 0.5f);

        fatality.SoundAdds = Go(t, "SoundAdds").transform;
        // One SoundAdditions per skin, numbered from 1 to charsCount and named Sounds1, Sounds2
        // and so on, each playing the same swing at 0.2 and crack at 0.6.
        for (int skin = 1; skin <= (int)Saver.charsCount; skin++)
        {
            SoundAdditions sounds = Add<SoundAdditions>(Go(fatality.SoundAdds, "Sounds" + skin));
            sounds.SoundsToPlay = new List<AudioInTime>
            {
                new AudioInTime { PlayAt = 0.2f, SoundName = "Swing" },
                new AudioInTime { PlayAt = 0.6f, SoundName = "Crack" },
            };
        }
    }

    // One object the additions switch on at its time.
    static GameObject Extra(FatalityAdditions adds, string name, float at)
    {
        GameObject target = Go(adds.transform, name);
        target.SetActive(false);
        // A new list replaces any earlier entries, so an addition shows only this object.
        adds.ObjectsToShow = new List<FatalityAdditions.ObjectInTime> { new FatalityAdditions.ObjectInTime { ShowAt = at, Target = target } };
        return target;
    }
}
