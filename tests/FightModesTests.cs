/*
 * Runs whole fights in the modes outside the ladder by picking a mode on MainMenu and driving the
 * fists with simulated drags. Start picks a mode, waits for its side-choice and battle scenes and
 * returns the BattleController; Fight punches until a given condition holds; Shove drags a fist
 * without a swing. The tests check the scene names per mode, the counters kept in Saver, the
 * panels MainMenu shows on return, and how pausing and leaving a fight differ by mode. The online
 * tests also set Application.internetReachability to take the search offline and back.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// Training, two players on one device, the online fight, pausing and leaving a fight.
public class FightModesTests
{
    public FightModesTests() => Fresh.Start();

    static BattleController Start(Action choose, string sideChoice, string battle)
    {
        // The chooser runs first so To_Fight starts the chosen mode.
        choose();
        MainMenu_manager.instance.To_Fight();
        // Each scene is waited for in turn, the side choice then the battle, then half a second of
        // frames.
        Reach(sideChoice);
        Reach(battle);
        EngineHost.Run(0.5f);
        return BattleController.instance;
    }

    // The player drags the boxers' fists in turn.
    static void Fight(Func<bool> over, params BoxerController[] boxers)
    {
        for (int i = 0; !over(); i++)
        {
            // More than 400 punches means the fight never ended.
            Assert.True(i < 400, "the fight didn't end");
            // i / 2 picks the boxer, so each throws a left then a right before the next; with
            // right, left, right the right boxer throws four of every six punches.
            BoxerController b = boxers[i / 2 % boxers.Length];
            Program.Punch(i % 2 == 0 ? b.LFistDraggable : b.RFistDraggable, over);
        }
    }

    [Fact]
    public void TrainingPaysForKnockedOutDummiesAndTappedTimeLengthensIt()
    {
        MainMenu_manager menu = Menu();
        BattleController battle = Start(menu.ChoiceTraining, "SideChoiceTraining", "Training");
        Assert.Equal("Training dummy", Named(UIBattle.instance.transform, "R_Name").GetComponent<Text>().text);
        Assert.False(battle.RightBoxer.IsAI);

        // Waits up to five seconds for a tagged time item to appear.
        Assert.True(EngineHost.RunUntil(() => GameObject.FindGameObjectWithTag("TimeItem") != null, 5));
        float start = battle.startTime;
        // Tapping it moves startTime 1.5 seconds later, lengthening training by as much.
        Program.Tap(GameObject.FindGameObjectWithTag("TimeItem"));
        Assert.Equal(start + 1.5f, battle.startTime, 3);
        EngineHost.Step();
        Transform timer = Named(UIBattle.instance.transform, "TrainingTimer");
        // The timer bar sits at 8 × elapsed / duration: halfway through it is at 4.
        Assert.Equal(8 * (Time.time - battle.startTime) / battle.TrainingDuration, timer.localPosition.x, 2);

        int money = 0;
        // money is read at every check, so it holds the balance when training ended, before the
        // reward.
        Fight(() => { money = Saver.money; return Saver.winFailStatus == WinFailStatus.Training; }, battle.LeftBoxer);
        Assert.True(Time.time - start >= battle.TrainingDuration + 1.5f);
        int dummies = Saver.DummiesDestroyed;
        Assert.InRange(dummies, 2, 6);
        Assert.Equal(dummies, Saver.GetAchievementScore(AchievementEnum.TrainingDummies));

        Reach("MainMenu");
        // Reward by dummy count: 3 dummies give 100, 6 give 250.
        int reward = new[] { 0, 25, 50, 100, 150, 200, 250 }[dummies];
        menu = MainMenu_manager.instance;
        Assert.True(menu.TrainingRewardPanel.activeSelf);
        Assert.Equal("x" + dummies, menu.DummiesDestroyedText.text);
        Assert.Equal(reward.ToString(), menu.TrainingGoldReward.text);
        Assert.Equal(money + reward, (int)Saver.money);
        // The double button pays the reward again, so money ends 2 × reward above the start.
        menu.GetTrainingX2();
        Assert.Equal((2 * reward).ToString(), menu.MoneyCongrats.text);
        Assert.Equal(money + 2 * reward, (int)Saver.money);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HotSeatFightEndsInFinishingMoveWithNoResultRecorded()
    {
        // Fighter 2 is owned so the second player can pick it.
        Saver.MakeAvailable(2, false);
        MainMenu_manager menu = Menu();
        BattleController battle = Start(() =>
        {
            menu.ChoiceHotSeat();
            EngineHost.Run(0.5f);
            CharacterSelection picker = CharacterSelection.instance;
            Assert.True(picker.Buttons[10].activeSelf);
            picker.SelectFirstPlayer();
            picker.AvatarClicked(1);
            EngineHost.Run(1);
            Assert.True(picker.Buttons[11].activeSelf);
            picker.SelectSecondPlayer();
        }, "SideChoiceHotSeat", "BattleHotSeat");
        Assert.Equal((1, 2), (battle.LeftBoxerSkin, battle.RightBoxerSkin));
        // Picking fighter 2 clears its new mark.
        Assert.False(Saver.BoxerIsNew(2));
        Assert.True(battle.IsLeftPlayer && battle.IsRightPlayer && !battle.LeftBoxer.IsAI && !battle.RightBoxer.IsAI);
        // Neither side is marked as the player's own.
        Assert.False(Named(battle.LeftBoxer.transform, "YourSide").gameObject.activeSelf);

        // The right boxer gets two of every three turns.
        Fight(() => battle.L_BoxerHP <= 0 || battle.R_BoxerHP <= 0, battle.RightBoxer, battle.LeftBoxer, battle.RightBoxer);
        Reach("Fatality");
        EngineHost.Step();
        Assert.True(FatalityAnimationController.instance.IsFatality && !TeethMiniGame.instance.gameObject.activeSelf);

        Reach("MainMenu", 30);
        Assert.False(MainMenu_manager.instance.winFailePanel.activeSelf);
        // Games, wins and streak all stay 0, and the hot-seat flag is cleared.
        Assert.Equal(0, (int)Saver.GamesCount + Saver.WinsCount + Saver.KillStreak);
        Assert.False(Saver.isHotSeat);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OnlineFightCountsPvpWinAndShowsOpponentsNick()
    {
        MainMenu_manager menu = Menu();
        menu.ChoiceOnlinePVP();
        menu.To_Fight();
        Reach("SideChoiceOnlinePVP");
        SideChoice side = Scenes.Find<SideChoice>();
        Assert.True(EngineHost.RunUntil(() => side.VSScreen.activeSelf, 5));
        bool left = BattleInfo.instance.PlayerIsLeft;
        EngineHost.Run(0.5f);
        // During the search the waiting side shows a number from 1000 to 9998.
        Assert.InRange(int.Parse((left ? side.LookingForTextLeft : side.LookingForTextRight).text), 1000, 9998);
        Assert.False(Saver.IsStartedPVP);
        Reach("Battle");
        // The online start is recorded only once the Battle scene is reached.
        Assert.True(Saver.IsStartedPVP);
        string nick = BattleInfo.instance.EnemyNick.nick;
        Assert.Equal(nick, (left ? side.RightName : side.LeftName).text);
        EngineHost.Run(0.5f);

        UIBattle ui = UIBattle.instance;
        Assert.True(ui.PvpName.activeSelf);
        Assert.Equal(nick, ui.NickName.text);
        Assert.Equal(BattleInfo.instance.EnemyNick.flag, ui.flag.sprite);
        // The nick plate sits at x 4 for a left-side player and -4 for a right-side one.
        Assert.Equal(left ? 4 : -4, ui.PvpName.transform.position.x);
        PauseButton pause = Scenes.Find<PauseButton>();
        pause.ShowPauseMenu();
        Assert.True(pause.PauseMenu.activeSelf);
        // Pausing an online fight doesn't stop time.
        Assert.Equal(1, Time.timeScale);
        pause.ClosePauseMenu();

        BattleController battle = BattleController.instance;
        // Only the player's own boxer is driven.
        Fight(() => battle.L_BoxerHP <= 0 || battle.R_BoxerHP <= 0, left ? battle.LeftBoxer : battle.RightBoxer);
        Assert.Equal(WinFailStatus.Win, Saver.winFailStatus);
        Reach("MainMenu", 40);
        Assert.Equal((1, 0), ((int)Saver.PVPWins, (int)Saver.PVPLoses));
        Assert.Equal("1", MainMenu_manager.instance.PVPWinsCount.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LeavingChampionshipFightAsksThenRecordsFailAndDropsChampionship()
    {
        MainMenu_manager menu = Menu();
        menu.ChoiceChampionMode();
        menu.To_Fight();
        Reach("Champion");
        Scenes.Find<ChampionCupSelector>().StartChampion();
        Reach("SideChoice", 30);
        Reach("Battle");

        PauseButton pause = Scenes.Find<PauseButton>();
        pause.ShowPauseMenu();
        // Pausing here stops time, unlike in the online fight.
        Assert.Equal(0, Time.timeScale);
        // Leaving a championship fight asks first: the scene stays Battle with the confirm panel
        // up.
        pause.LoadMainMenu();
        EngineHost.Step();
        Assert.Equal("Battle", SceneName);
        Assert.True(pause.LeaveChampionshipUI.activeSelf);
        // Confirming restores time, counts a loss and drops the championship.
        pause.ResetChampionship();
        Assert.Equal(1, Time.timeScale);
        Reach("MainMenu");
        Assert.True(BattleInfo.instance == null && UIBattle.instance == null && MainMenu_manager.instance.LosePanel.activeSelf);
        Assert.False(Saver.isChampionship);
        Assert.Equal(-1, (int)Saver.championSetNum);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HotSeatHitsDealBaseDamageBothWaysWhateverTheStreak()
    {
        // A high streak that must not change hot-seat damage.
        Saver.KillStreak = 10;
        MainMenu_manager menu = Menu();
        BattleController battle = Start(menu.ChoiceHotSeat, "SideChoiceHotSeat", "BattleHotSeat");
        foreach (FistDraggable fist in new[] { battle.LeftBoxer.RFistDraggable, battle.RightBoxer.LFistDraggable })
        {
            // A left boxer's fist hits the right boxer and the other way round.
            float hp = fist.IsLeft ? battle.R_BoxerHP : battle.L_BoxerHP;
            // The condition never stops the punch, so exactly one is thrown.
            Program.Punch(fist, () => false);
            // Each hit takes 7 or 10 HP.
            Assert.Contains(hp - (fist.IsLeft ? battle.R_BoxerHP : battle.L_BoxerHP), new[] { 7f, 10f });
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    // The fist pushed onto the opponent and let go there: no swing lands, a miss.
    static void Shove(FistDraggable fist)
    {
        Camera cam = Camera.main;
        // Pointer events start at the fist's screen point.
        var data = new PointerEventData(EventSystem.current) { position = cam.WorldToScreenPoint(fist.transform.position) };
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.beginDragHandler);
        // Dragged onto the aim point, held a tenth of a second and released, then given 0.6
        // seconds to settle.
        data.position = cam.WorldToScreenPoint(fist.AimPoint.position);
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.dragHandler);
        EngineHost.Run(0.1f);
        ExecuteEvents.Execute(fist.gameObject, data, ExecuteEvents.endDragHandler);
        EngineHost.Run(0.6f);
    }

    [Fact]
    public void MissIsCountedInOrdinaryFightButNotInTraining()
    {
        MainMenu_manager menu = Menu();
        BattleController battle = Start(menu.ChoiceTraining, "SideChoiceTraining", "Training");
        Shove(battle.LeftBoxer.RFistDraggable);
        // Training counts neither damage nor the miss.
        Assert.Equal(battle.maxHP, battle.R_BoxerHP);
        Assert.Equal(0, BattleStats.instance.MissCount);
        Assert.Equal(0, Saver.GetAchievementScore(AchievementEnum.NonAchiever));

        Scenes.Find<PauseButton>().LoadMainMenu();
        Reach("MainMenu");
        battle = Start(MainMenu_manager.instance.ChoicePCMode, "SideChoice", "Battle");
        // The player's fist facing the opponent: the right fist when on the left, the left fist
        // when on the right.
        Shove(battle.IsLeftPlayer ? battle.LeftBoxer.RFistDraggable : battle.RightBoxer.LFistDraggable);
        Assert.Equal(1, BattleStats.instance.MissCount);
        Assert.Equal(1, Saver.GetAchievementScore(AchievementEnum.NonAchiever));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OnlineSearchWaitsWhileThereIsNoInternet()
    {
        MainMenu_manager menu = Menu();
        // Offline before the search starts.
        Application.internetReachability = NetworkReachability.NotReachable;
        menu.ChoiceOnlinePVP();
        menu.To_Fight();
        Reach("SideChoiceOnlinePVP");
        SideChoice side = Scenes.Find<SideChoice>();
        EngineHost.Run(10);
        bool left = BattleInfo.instance.PlayerIsLeft;
        // After ten seconds only the no-internet message and the back button show.
        Assert.True((left ? side.NoInternetLeft : side.NoInternetRight).activeSelf && side.BackButton.activeSelf);
        Assert.False(side.LookingForLeft.activeSelf || side.LookingForRight.activeSelf || Saver.IsStartedPVP);

        // Back online, the search resumes one frame later.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        EngineHost.Step();
        Assert.False(side.BackButton.activeSelf || side.NoInternetLeft.activeSelf || side.NoInternetRight.activeSelf);
        Assert.True((left ? side.LookingForLeft : side.LookingForRight).activeSelf);
        Reach("Battle");
        Assert.True(Saver.IsStartedPVP);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LeavingOrdinaryFightGoesAtOnceButOnlineFightAsksAndCountsLoss()
    {
        MainMenu_manager menu = Menu();
        Start(menu.ChoicePCMode, "SideChoice", "Battle");
        // An ordinary fight is left at once with no result.
        Scenes.Find<PauseButton>().LoadMainMenu();
        EngineHost.Step();
        Assert.Equal("MainMenu", SceneName);
        Assert.False(MainMenu_manager.instance.winFailePanel.activeSelf);
        // The abandoned fight isn't counted as a game.
        Assert.Equal(0, (int)Saver.GamesCount);

        Start(MainMenu_manager.instance.ChoiceOnlinePVP, "SideChoiceOnlinePVP", "Battle");
        PauseButton pause = Scenes.Find<PauseButton>();
        pause.LoadMainMenu();
        EngineHost.Step();
        // The online fight asks before leaving.
        Assert.True(pause.LeaveOnlinePVP.activeSelf);
        Assert.Equal("Battle", SceneName);
        // Confirming counts a PvP loss and shows the lose panel.
        pause.ResetOnlinePVP();
        Reach("MainMenu");
        Assert.True(MainMenu_manager.instance.LosePanel.activeSelf);
        Assert.Equal((0, 1), ((int)Saver.PVPWins, (int)Saver.PVPLoses));
        Assert.Empty(EngineHost.Exceptions);
    }
}
