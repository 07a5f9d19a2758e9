// The example: from a new save, plays the tutorial fight and then a fight against the computer,
// passing a player's drags and taps to the game's handlers, and prints what happens.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Thrown by Expect when a stage's condition does not come true; the message is the stage name,
    /// which Main prints before returning exit code 1.
    /// </summary>
    sealed class StageMissed : Exception
    {
        public StageMissed(string stage) : base(stage) { }
    }

    /// <summary>
    /// A property, so every wait condition that reads it sees the active scene of that moment
    /// rather than the one at the start.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    // With the argument "lose" the player stands still in the fight against the computer.
    static bool lose;

    /// <summary>
    /// Returns 0 when every stage happened, 1 when a stage was missed, and 2 when all stages
    /// happened but EngineHost collected exceptions from the scripts.
    /// </summary>
    static int Main(string[] args)
    {
        // The flag is set if any argument equals "lose", wherever it appears in the list.
        lose = Array.IndexOf(args, "lose") >= 0;
        Scenes.Install();
        // Prefs are cleared after Scenes.Install and before Scenes.Start, so the first scene loads
        // with an empty save.
        PlayerPrefs.DeleteAll();
        // The handler is attached before Scenes.Start, so the load of the first scene is printed
        // as well.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene: " + scene.name);
        try
        {
            Scenes.Start();
            // A new save goes from the first scene straight into the tutorial fight.
            PlayFight();
            MainMenu_manager menu = MainMenu_manager.instance;
            Console.WriteLine("  tutorial logo shown: " + menu.logoTutor.activeSelf + ", money " + (int)Saver.money);
            // RunUntil's result says whether the condition came true within the limit, and Expect
            // turns a false result into StageMissed.
            Expect(EngineHost.RunUntil(() => AudioPlayerMusic.Instance.GetComponent<AudioSource>().isPlaying, 3), "the lobby music");
            Console.WriteLine("  lobby music playing");

            Console.WriteLine("fight against the computer");
            menu.ChoicePCMode();
            menu.To_Fight();
            // Read after To_Fight and before the fight, so the printed change covers only what
            // this fight pays.
            int before = Saver.money;
            // With lose set, PlayFight never drags a fist, so the result is not expected to be a
            // win and the else branch checks the lose panel.
            WinFailStatus result = PlayFight(lose);
            if (result == WinFailStatus.Win)
            {
                BattleResults results = Scenes.Find<BattleResults>();
                Expect(results != null && results.gameObject.activeInHierarchy, "the battle results");
                // The Next button becoming interactable is taken as the sign that the tally has
                // finished, with up to 10 allowed.
                Expect(EngineHost.RunUntil(() => results.NextButton.interactable, 10), "the battle results tally");
                Console.WriteLine("  battle results paid " + results.reward + ": money " + before + " -> " + (int)Saver.money
                    + " (label " + MoneyController.instance.MoneyText.text + ")");
            }
            else
            {
                Expect(MainMenu_manager.instance.LosePanel.activeSelf, "the lost fight's panel");
                Console.WriteLine("  loss recorded: win streak " + (int)Saver.KillStreak + ", money " + (int)Saver.money
                    + " (label " + MoneyController.instance.MoneyText.text + ")");
            }
        }
        catch (StageMissed e)
        {
            Console.WriteLine("FAILED: " + e.Message + " didn't happen in time (scene " + Scene + ")");
            return 1;
        }
        // Checked only after a complete run, so a missed stage returns 1 even if exceptions were
        // also thrown.
        if (EngineHost.Exceptions.Count > 0)
        {
            Console.WriteLine("FAILED: the scripts threw " + EngineHost.Exceptions.Count + " exception(s)");
            return 2;
        }
        Console.WriteLine("done");
        return 0;
    }

    static void Expect(bool happened, string stage)
    {
        if (!happened) throw new StageMissed(stage);
    }

    // SideChoice's coin toss and VS screen, the fight to a knockout, the finishing move, back in MainMenu.
    static WinFailStatus PlayFight(bool standStill = false)
    {
        // The stages are awaited in order, and each name passed to Expect is what gets printed if
        // that stage times out.
        Expect(EngineHost.RunUntil(() => Scene == "SideChoice", 5), "the side choice");
        SideChoice side = Scenes.Find<SideChoice>();
        Expect(EngineHost.RunUntil(() => side.VSScreen.activeSelf, 5), "the coin toss and the VS screen");
        Console.WriteLine("  coin toss: the player fights on the " + (BattleInfo.instance.PlayerIsLeft ? "left" : "right")
            + "; VS screen: " + side.LeftName.text + " vs " + side.RightName.text);
        Expect(EngineHost.RunUntil(() => Scene == "Battle", 5), "the battle");
        // The player looks at the arena for a moment before the first drag.
        EngineHost.Run(0.5f);

        BattleController battle = BattleController.instance;
        // The coin toss decides IsLeftPlayer, and the drags go to that side's boxer.
        BoxerController player = battle.IsLeftPlayer ? battle.LeftBoxer : battle.RightBoxer;
        // Either HP at zero or below counts as a knockout, so the loop also ends when the player
        // is the one knocked out.
        Func<bool> knockout = () => battle.L_BoxerHP <= 0 || battle.R_BoxerHP <= 0;
        int punches = 0;
        // Time.time is scaled game time, so the 90 limit is measured in game seconds and slowed
        // time stretches it.
        float start = Time.time;
        while (!knockout())
        {
            Expect(Time.time - start < 90, "a knockout");
            // The punch count starts at 0, and even counts take the left fist: punches 0, 1, 2 use
            // left, right, left. Standing still advances one frame per pass and leaves the count
            // at 0.
            if (standStill) EngineHost.Step(); else Punch(punches++ % 2 == 0 ? player.LFistDraggable : player.RFistDraggable, knockout);
        }
        // The result is read at the knockout, before the Fatality scene loads.
        WinFailStatus result = Saver.winFailStatus;
        Console.WriteLine("  KO after " + punches + " punches by the player: left HP " + battle.L_BoxerHP.ToString("0.#")
            + ", right HP " + battle.R_BoxerHP.ToString("0.#") + "; result " + result);

        Expect(EngineHost.RunUntil(() => Scene == "Fatality", 5), "the finishing-move scene");
        // Advances one frame after the scene change before isFirstTime and the mini-game are read.
        EngineHost.Step();
        if (Saver.isFirstTime)
        {
            // The tutorial tooth hangs in slowed time until it is tapped.
            Expect(EngineHost.RunUntil(() => Time.timeScale < 1 && Tooth() != null, 10), "the tutorial tooth");
            Tap(Tooth());
            Console.WriteLine("  tutorial tooth tapped");
        }
        TeethMiniGame minigame = TeethMiniGame.instance;
        // The else branch is taken when the mini-game object is inactive, which the printed text
        // describes as the loser's case.
        if (minigame.gameObject.activeInHierarchy)
        {
            // The player taps the falling teeth until the mini-game ends.
            Expect(EngineHost.RunUntil(() =>
            {
                GameObject tooth = Tooth();
                // Taps happen at most every tenth frame, so a tooth may fall for several frames
                // before it is tapped.
                if (tooth != null && Time.frameCount % 10 == 0) Tap(tooth);
                return !minigame.gameObject.activeInHierarchy;
            }, 30), "the end of the teeth mini-game");
            Console.WriteLine("  teeth mini-game: " + minigame.HitCount + " of " + minigame.TeethNeeded + " teeth tapped, finishing move "
                + (FatalityAnimationController.instance.IsFatality ? "on" : "off"));
        }
        else Console.WriteLine("  no mini-game for the loser: the finishing move ends without it");
        Expect(EngineHost.RunUntil(() => Scene == "MainMenu", 30), "the return to MainMenu");
        return result;
    }

    // A player's drag: grab the fist, pull it back from the opponent, let go.
    public static void Punch(FistDraggable fist, Func<bool> knockout)
    {
        Camera cam = Camera.main;
        var data = new PointerEventData(EventSystem.current) { position = cam.WorldToScreenPoint(fist.transform.position) };
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.beginDragHandler);
        Vector3 from = fist.transform.position, rest = fist.RestPoint.position;
        // This point lies 0.5 world units from RestPoint, on the side away from AimPoint. For
        // example, with rest (0,0,0) and aim (3,0,0), the direction is (-1,0,0) and pulled is
        // (-0.5,0,0).
        Vector3 pulled = rest + (rest - fist.AimPoint.position).normalized * 0.5f;
        // Five drag events at Lerp fractions 0.2, 0.4, 0.6, 0.8 and 1.0, one frame apart, so the
        // last one lands exactly on pulled.
        for (int i = 1; i <= 5; i++)
        {
            Vector2 last = data.position;
            data.position = cam.WorldToScreenPoint(Vector3.Lerp(from, pulled, i / 5f));
            // Delta is the screen distance moved since the previous event. The first delta is
            // measured from the fist's starting screen point.
            data.delta = data.position - last;
            ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.dragHandler);
            EngineHost.Step();
        }
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.endDragHandler);
        BattleController battle = BattleController.instance;
        // Waits up to 3 for this fist's hit flag to clear or for a knockout. The result is not
        // checked, so a flag that stays set only ends the wait at the limit.
        EngineHost.RunUntil(() => knockout() || !(fist.IsLeft ? battle.IsLeftHit : battle.IsRightHit), 3);
    }

    public static GameObject Tooth()
    {
        GameObject tooth = GameObject.FindGameObjectWithTag("Tooth");
        // FindGameObjectWithTag yields one tagged object. A tooth whose collider is disabled
        // counts as no tooth, so callers get null.
        return tooth != null && tooth.GetComponent<Collider2D>().enabled ? tooth : null;
    }

    public static void Tap(GameObject target)
    {
        // Only pointer-down is sent, with no pointer-up or click.
        var data = new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(target.transform.position) };
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
    }
}
