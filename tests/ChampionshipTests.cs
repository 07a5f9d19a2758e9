/*
 * Drives the championship the way a player would: CupChoice opens the cup selector from MainMenu,
 * StartChampion pays the entry and starts the ladder, and Fight plays one bout from the ladder
 * through Battle back to MainMenu. The tests read private fields of the selector, ladder and menu
 * through Field and check the Saver fields that carry an open championship between scenes
 * (championSetNum, championSkinNum, championCountKill), where -1 in the set and skin fields means
 * none is open. Gold subtracts achievement payouts so fight and cup prizes can be compared
 * exactly.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Fresh;

// The championship, from MainMenu through the cup choice, the ladder and the fights.
public class ChampionshipTests
{
    public ChampionshipTests()
    {
        Fresh.Start();
        // A fixed seed makes the random picks, such as opponents for random ladder slots, repeat
        // from run to run.
        UnityEngine.Random.InitState(5);
    }

    /// <summary>
    /// Reads a field by name whether public or not; a wrong name makes GetField return null and
    /// GetValue then throws a NullReferenceException.
    /// </summary>
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    static ChampionCupSelector CupChoice(MainMenu_manager menu)
    {
        // Championship mode, then the fight button, then up to five seconds for the Champion scene
        // to load.
        menu.ChoiceChampionMode();
        menu.To_Fight();
        Reach("Champion", 5);
        return Scenes.Find<ChampionCupSelector>();
    }

    // Money less the achievement rewards paid so far.
    static int Gold() => Saver.money - Paid();

    // From the ladder through the fight (won by drags, or lost standing still) back to MainMenu.
    static void Fight(bool win)
    {
        Reach("Battle", 20);
        EngineHost.Run(0.5f);
        BattleController b = BattleController.instance;
        Func<bool> ko = () => b.L_BoxerHP <= 0 || b.R_BoxerHP <= 0;
        // Only a fight to be won is punched, up to 60 drags alternating the player's left and
        // right fist; a fight to be lost sends nothing and waits for the opponent's knockout.
        for (int i = 0; i < 60 && win && !ko(); i++) Program.Punch(i % 2 == 0 ? b.LeftBoxer.LFistDraggable : b.LeftBoxer.RFistDraggable, ko);
        Assert.True(EngineHost.RunUntil(ko, 120));
        // The right boxer is down exactly when the fight was to be won.
        Assert.Equal(win, b.R_BoxerHP <= 0);
        Reach("MainMenu", 60);
    }

    [Fact]
    public void SilverCupPlayedThroughPaysEachFightAndTheCupAndOpensTheNext()
    {
        MainMenu_manager menu = Menu();
        // Cup 1, silver, is open and the 600 coins cover its 500 entry, leaving 100.
        Saver.availableCup = 1;
        Saver.money = 600;
        ChampionCupSelector cups = CupChoice(menu);
        Assert.Equal(1, (int)Saver.championSkinNum);
        // ToRight moves the selector from cup 0 to cup 1.
        cups.ToRight();
        Assert.Equal("500", Field<Text>(cups, "buttleBuyText").text);
        Assert.Equal("2500 coins", cups.PrizeMoney.text);
        Assert.True(cups.PrizeHero.activeSelf);
        Assert.Equal("Bruce Hardy", cups.CharName.text);
        cups.StartChampion();
        Assert.Equal(100, (int)Saver.money);

        for (int fight = 0; fight < 3; fight++)
        {
            if (fight > 0)
            {
                // An open championship: the leave-or-continue panel tells the next fight.
                menu.ChoiceChampionMode();
                ContinueChampPopup popup = Scenes.Find<ContinueChampPopup>();
                Assert.True(popup.gameObject.activeInHierarchy);
                Assert.Equal("Silver Cup", popup.ChampName.text);
                Assert.Equal("Fight " + (fight + 1), popup.FightCount.text);
                menu.nextChampion();
                Reach("Champion", 5);
                Assert.False(Scenes.Find<ChampionCupSelector>().CupsPanel.activeSelf);
            }
            ChampionController ladder = ChampionController.instance;
            Assert.True(EngineHost.RunUntil(() => Saver.isChampionship, 10));
            // The ladder's rows sit under its private field parent, one per fight; rows already
            // won carry a red X.
            RectTransform rows = Field<RectTransform>(ladder, "parent");
            Assert.Equal(3, rows.childCount);
            for (int i = 0; i < 3; i++) Assert.Equal(i < fight, rows.GetChild(i).GetComponent<ChampionPointGenerator>().redX.activeSelf);
            // The rows scroll up 120 units per fight won: 0, then -120, then -240 before the
            // third.
            Assert.Equal(-120f * fight, rows.anchoredPosition.y, 2);
            Assert.Equal(ladder.championSets[1].set[fight], (int)Saver.EnemySkinNum);
            int gold = Gold();
            Fight(true);
            menu = MainMenu_manager.instance;
            Assert.Equal(100, Gold() - gold);
            // The kill count runs 1, 2, then wraps to 0 after the third win.
            Assert.Equal((fight + 1) % 3, (int)Saver.championCountKill);
            // Next and skip after each fight, the reward button only after the last.
            Assert.Equal(fight == 2, Named("championRewardButton").activeInHierarchy);
            Assert.Equal(fight < 2, Named("championNextButton").activeInHierarchy && Named("championSkipButton").activeInHierarchy);
        }

        int before = Gold();
        Click("championRewardButton");
        // The second click pays nothing more, so the difference stays 2500.
        Click("championRewardButton");
        Assert.False(Named("championRewardButton").activeInHierarchy);
        Assert.Equal(2500, Gold() - before);
        // The prize fighter 14 is now owned, cup 2 opens and the set number is back to -1.
        Assert.True(Saver.SkinIsAvailable(14));
        Assert.Equal(2, (int)Saver.availableCup);
        Assert.Equal(-1, (int)Saver.championSetNum);
        Assert.True(menu.champCongrats.gameObject.activeSelf);
        Assert.True(menu.champCongrats.cups[1].activeSelf);
        Assert.Equal("2500 coins", menu.champCongrats.moneyText.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void NotEnoughGoldStartsNothingClosedCupsHideTheFightAndBackReturns()
    {
        MainMenu_manager menu = Menu();
        Saver.availableCup = 1;
        // One coin short of the 500 entry.
        Saver.money = 499;
        ChampionCupSelector cups = CupChoice(menu);
        cups.ToRight();
        cups.StartChampion();
        // Six seconds on nothing has started: still the Champion scene, no charge, no set, cups
        // panel up.
        EngineHost.Run(6);
        Assert.Equal("Champion", SceneName);
        Assert.Equal(499, (int)Saver.money);
        Assert.Equal(-1, (int)Saver.championSetNum);
        Assert.True(cups.CupsPanel.activeSelf);
        Assert.False(Field<GameObject>(ChampionController.instance, "panel").activeSelf);

        // Cup 2 stays closed with availableCup at 1, so the battle button hides and prevMessage
        // shows.
        cups.ToRight();
        Assert.False(Field<GameObject>(cups, "buttleButton").activeSelf);
        Assert.True(Field<GameObject>(cups, "prevMessage").activeSelf);

        // Back returns to MainMenu and clears the chosen skin to -1.
        cups.BackButton();
        Reach("MainMenu", 3);
        Assert.Equal(-1, (int)Saver.championSkinNum);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LossOrLeavingEndsTheChampionship()
    {
        MainMenu_manager menu = Menu();
        CupChoice(menu).StartChampion();
        Fight(false);
        menu = MainMenu_manager.instance;
        Assert.True(menu.LosePanel.activeSelf);
        Assert.Equal(-1, (int)Saver.championSetNum);
        Assert.Equal(-1, (int)Saver.championSkinNum);
        Assert.Equal(0, (int)Saver.championCountKill);
        // With nothing open, championship mode goes to the mode panel and skips the exit panel.
        menu.ChoiceChampionMode();
        Assert.False(Field<GameObject>(menu, "championExitPanel").activeSelf);
        Assert.True(Field<GameObject>(menu, "modeVsPcPanel").activeSelf);

        menu.EnableTitleScreen();
        // These three fields are enough for the menu to treat a championship as open.
        Saver.championSetNum = 2;
        Saver.championSkinNum = 5;
        Saver.championCountKill = 2;
        menu.ChoiceChampionMode();
        Assert.True(Field<GameObject>(menu, "championExitPanel").activeSelf);
        menu.LeaveChampion();
        Assert.Equal(-1, (int)Saver.championSetNum);
        Assert.Equal(-1, (int)Saver.championSkinNum);
        Assert.Equal(0, (int)Saver.championCountKill);
        Assert.True(Field<GameObject>(menu, "modeVsPcPanel").activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RandomOpponentIsNeverThePlayersOwnFighter()
    {
        // The diamond cup's ladder has two random slots and fighter 1; every player fighter resumes it.
        for (int player = 1; player <= 50; player++)
        {
            // Each player fighter gets a fresh save and a direct load of the Champion scene.
            Fresh.Start();
            Menu();
            Saver.championSetNum = 3;
            Saver.championSkinNum = player;
            // One kill means the second fight is next.
            Saver.championCountKill = 1;
            SceneManager.LoadScene("Champion");
            int[] set = ChampionController.instance.championSets[3].set;
            Assert.DoesNotContain(player, set);
            // No -1 is left in the set, so both random slots were filled.
            Assert.DoesNotContain(-1, set);
            Assert.Equal(set.Length, set.Distinct().Count());
        }
        // The last load, for fighter 50, carries on to SideChoice with the set's second entry as
        // the enemy, matching the kill count of 1.
        Reach("SideChoice", 10);
        Assert.Equal(50, BattleInfo.instance.PlayerSkin);
        Assert.Equal(ChampionController.instance.championSets[3].set[1], BattleInfo.instance.EnemySkin);
        Assert.Empty(EngineHost.Exceptions);
    }
}
