// The other fight modes' scene parts: the online side choice (opponent search) and the battle
// overlay parts of the Battle, Training and BattleHotSeat scenes.
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static PvpNicks nicks;

    static partial void SideChoiceOnline()
    {
        SideChoice(false);
        SideChoice side = Find<SideChoice>();
        side.requireInternet = true;
        side.pvpNick = Nicks();
        Transform t = side.transform;
        // Panels the opponent search switches on; the flags show once a nick is picked.
        side.NoInternetLeft = Hidden(t, "NoInternetLeft");
        side.NoInternetRight = Hidden(t, "NoInternetRight");
        side.LookingForLeft = Hidden(t, "LookingForLeft");
        side.LookingForRight = Hidden(t, "LookingForRight");
        side.BackButton = Hidden(t, "BackButton", typeof(Button));
        side.LookingForTextLeft = Go(side.LookingForLeft.transform, "Number", typeof(Text)).GetComponent<Text>();
        side.LookingForTextRight = Go(side.LookingForRight.transform, "Number", typeof(Text)).GetComponent<Text>();
        side.flagL = Hidden(t, "flagL");
        side.flagR = Hidden(t, "flagR");
        side.flagImageL = Go(side.flagL.transform, "Flag", typeof(Image)).GetComponent<Image>();
        side.flagImageR = Go(side.flagR.transform, "Flag", typeof(Image)).GetComponent<Image>();
    }

    // The nick list asset: five regions with a flag each, nick tables filled by Parse.
    static PvpNicks Nicks()
    {
        if (nicks != null) return nicks;
        nicks = ScriptableObject.CreateInstance<PvpNicks>();
        nicks.name = "PvpNicks";
        string[] regions = { "RU", "EU", "US", "IN", "AS" };
        nicks.regions = new PvpNicks.RegionNicks[regions.Length];
        for (int i = 0; i < regions.Length; i++)
            nicks.regions[i] = new PvpNicks.RegionNicks { region = regions[i], flags = new[] { new Sprite { name = "flag_" + regions[i] } } };
        nicks.Parse();
        return nicks;
    }

    static partial void BattleModes(BattleController battle)
    {
        UIBattle ui = Find<UIBattle>();
        Transform t = ui.transform;
        // The opponent's nick and flag over the right boxer (UIBattle mirrors it for a player on the right).
        ui.PvpNick = Nicks();
        ui.PvpName = Hidden(t, "PvpName");
        ui.PvpName.transform.position = new Vector3(4, 4.5f, 0);
        ui.NickName = Go(ui.PvpName.transform, "Nick", typeof(Text)).GetComponent<Text>();
        ui.flag = Go(ui.PvpName.transform, "Flag", typeof(Image)).GetComponent<Image>();
        ui.pauseIm = Go(t, "PauseIcon", typeof(Image));
        ui.settingsIm = Hidden(t, "SettingsIcon", typeof(Image));
        ui.settingsTerm = Add<Localize>(Go(ui.settingsIm.transform, "Label", typeof(Text)));

        PauseButton pause = Find<PauseButton>();
        pause.PauseMenu = Hidden(t, "PauseMenu");
        pause.LeaveChampionshipUI = Hidden(t, "LeaveChampionshipUI");
        pause.LeaveOnlinePVP = Hidden(t, "LeaveOnlinePVP");

        // Each boxer's torso leans after the fist being thrown.
        foreach (BoxerController boxer in new[] { battle.LeftBoxer, battle.RightBoxer })
        {
            TransformLerp torso = Add<TransformLerp>(Go(boxer.transform, "Torso", typeof(SpriteRenderer)));
            torso.transform.localPosition = new Vector3(0, 1, 0);
            torso.thisBoxer = boxer;
            torso.LerpFactor = 0.5f;
            torso.MoveMultiplier = new Vector2(0.3f, 0.2f);
            torso.ForwardMultiplier = 1.5f;
            torso.MinY = 1; torso.MaxY = 2; torso.YMult = 0.1f;
        }
        if (!battle.isTraining) return;

        // The dummy isn't anyone's side: no side marker over it.
        battle.RightBoxer.LFistDraggable.thisIndicator.gameObject.SetActive(false);

        Add<TrainingTimer>(Go(t, "TrainingTimer", typeof(Image))).LocalOffset = new Vector3(8, 0, 0);
        TimeMiniGame times = Add<TimeMiniGame>(Root("TimeMiniGame"));
        times.BC = battle;
        times.ToothPrefab = Prefab("TimeItem", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TimeClickable));
        times.ToothPrefab.tag = "TimeItem";
        TimeClickable item = times.ToothPrefab.GetComponent<TimeClickable>();
        item.moveSpeed = 2;
        item.rotationSpeed = 90;
        item.dirOffset = 0.3f;
        times.StartPos = new Vector3(0, 4.5f, 0);
        times.XOffset = 3;
        times.ToothCooldown = 2.5f;
        times.StartDelay = 2;
    }

    static GameObject Hidden(Transform parent, string name, params System.Type[] components)
    {
        GameObject go = Go(parent, name, components);
        go.SetActive(false);
        return go;
    }
}
