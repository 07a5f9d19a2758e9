using Firebase.Analytics;
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class SimpleDailyReward : MonoBehaviour
{
    [Header("Panel Reward Message")]
    //Раздел панели выдачи награды под кнопкой
    public GameObject panelReward;
    public Text textReward;
    public Image imageReward;
    public GameObject Congrats;

    public GridLayoutGroup dailyRewardsGroup;
    public GameObject dailyRewardPrefab;
    //Кнопки в Панели Наград
    public GameObject rewardButtonsToday;
    public GameObject rewardButtonsTomorrow;
    public GameObject waitButtons;

    public GameObject rewardTodayMoney;
    public GameObject rewardTodayNotMoney;

    public Image imageCongrats;
    public Text textCongrats;

    //Раздел панели выдачи награды кнутри рулетки
    public RouletteController[] roulette;

    float startRewardTimer;

    //Панель награды
    public GameObject RewardMenu;

    //Здесь рассчитывается разница между текущим временем и временем, через которое можно будет вновь забрать награду
    TimeSpan difference;
    DateTime unlockTime;

    //Награда готова к использованию или нет
    bool ready = false;

    //В этой переменной хранится текущий порядок. Сколько дней подряд уже заходит игрок
    int indexReward;

    //Панель отображения таймера обновления до новой награды
    public Text RewardTimer;
    //Текст "Награда готова к получению"
    public GameObject RewardReady;

    //Это список всех наград
    public List<RewardStruct> Rewards;

    public RewardStruct RewardInf;

    bool tookForTomorrow;

    //Таймер обновления (можно сделать меньше для более точного обновления таймера)
    float RewardTimerUpdate = 1f;

    List<SimpleRewardUI> dailyRewardsUI = new List<SimpleRewardUI>();

    /// <summary>
    /// Recomputes one tile after an early claim, using the same substitution rules as
    /// PopulateRewards for that index.
    /// </summary>
    private void UpdateRewardUI(int index)
    {
        SimplyReward rew = Rewards[index].Reward;
        int id = Rewards[index].id;
        // When today's non-money reward has already been taken early, the tile shows the previous
        // day's reward with id + 100; before the first day comes the last one.
        if (indexReward == index && tookForTomorrow && Rewards[index].Reward.unit.Length != 0)
        {
            rew = Rewards[(index + Rewards.Count - 1) % Rewards.Count].Reward;
            id = Rewards[(index + Rewards.Count - 1) % Rewards.Count].id + 100;
        }
        // A hero the player already owns is swapped the same way.
        if(rew.unit == "hero" && Saver.SkinIsAvailable(id))
        {
            rew = Rewards[(index + Rewards.Count - 1) % Rewards.Count].Reward;
            id = Rewards[(index + Rewards.Count - 1) % Rewards.Count].id + 100;
        }
        dailyRewardsUI[index].id = id;
        dailyRewardsUI[index].reward = rew;
        dailyRewardsUI[index].Refresh();
    }

    //Раздел взаимодействия с юзабельным интерфейсом
    //Показать все возможные награды в колоде, переметровывать её с начала, если количество дней больше длины колоды
    private void PopulateRewards()
    {
        // While the streak is inside the list, the configured rewards are shown. Past the end, one
        // repeating reward with a growing amount fills the grid.
        if (indexReward < Rewards.Count)
        {
            for (int i = 0; i < Rewards.Count; i++)
            {
                int day = i + 1;
                SimplyReward rew = Rewards[i].Reward;
                int id = Rewards[i].id;
                if (indexReward == i && tookForTomorrow && Rewards[i].Reward.unit.Length != 0)
                {
                    rew = Rewards[(i + Rewards.Count - 1) % Rewards.Count].Reward;
                    id = Rewards[(i + Rewards.Count - 1) % Rewards.Count].id + 100;
                }
                if (rew.unit == "hero" && Saver.SkinIsAvailable(id))
                {
                    rew = Rewards[(i + Rewards.Count - 1) % Rewards.Count].Reward;
                    id = Rewards[(i + Rewards.Count - 1) % Rewards.Count].id + 100;
                }
                GameObject ui = Instantiate(dailyRewardPrefab);
                SimpleRewardUI uiCom = ui.GetComponent<SimpleRewardUI>();
                uiCom.transform.SetParent(dailyRewardsGroup.transform);

                // Tiles before the current index are drawn as claimed and later ones as locked.
                if (i < indexReward)
                {
                    uiCom.state = SimpleRewardUI.DailyRewardState.CLAIMED;
                }
                else if (i == indexReward)
                {
                    uiCom.state = SimpleRewardUI.DailyRewardState.UNCLAIMED_AVAILABLE;
                }
                else
                {
                    uiCom.state = SimpleRewardUI.DailyRewardState.UNCLAIMED_UNAVAILABLE;
                }
                // Reset the scale after SetParent, so the parent's scale does not shrink or
                // stretch the tile.
                ui.transform.localScale = Vector2.one;
                uiCom.day = day;
                // Money tiles display the amount multiplied by this factor.
                uiCom.mult = Saver.SpecX2Mult;
                uiCom.reward = rew;
                uiCom.id = id;
                uiCom.Initialize();
                uiCom.Refresh();
                dailyRewardsUI.Add(uiCom);
            }
        }
        else
        {
            // Shows the block of Rewards.Count days that contains indexReward. Example: with 7
            // rewards and index 9, days 8 to 14 are shown (i = 7..13).
            for(int i = indexReward/Rewards.Count*Rewards.Count; i < indexReward / Rewards.Count * Rewards.Count + Rewards.Count; i++)
            {
                int day = i + 1;
                SimplyReward rew = RewardInf.Reward;
                GameObject ui = Instantiate(dailyRewardPrefab);
                SimpleRewardUI uiCom = ui.GetComponent<SimpleRewardUI>();
                uiCom.transform.SetParent(dailyRewardsGroup.transform);

                if (i < indexReward)
                {
                    uiCom.state = SimpleRewardUI.DailyRewardState.CLAIMED;
                }
                ui.transform.localScale = Vector2.one;
                uiCom.day = day;
                uiCom.reward = rew;
                // For the repeating reward the id holds the coin amount for that day.
                uiCom.id = makeDailySum(i);
                uiCom.Initialize();
                uiCom.Refresh();
                dailyRewardsUI.Add(uiCom);
            }
        }
    }

    /// <summary>
    /// Every tile is destroyed before repopulating, so the list and the grid children stay in step.
    /// </summary>
    private void DeleteRewards(){
        foreach(SimpleRewardUI rew in dailyRewardsUI){
            Destroy(rew.transform.gameObject);
        }
        dailyRewardsUI.Clear();
    }

    //Здесь считается, какое количество монет начисляется в данный момент
    //Меняется в зависимости от номера дня, +50 за каждый день
    private int makeDailySum(int day){
        // Adds 50 for each day past the configured list. Example: with 7 rewards and RewardInf.id
        // 100, day index 7 gives 100 + 1*50 = 150.
        return RewardInf.id + (day-Rewards.Count+1)*50;
    }
    //Функция позволяющая забрать награду в любой день после 4 часов утра
    //То есть задачей этой функции является, если сейчас 4 часа утра и ещё раньше, но после 0, то метод выдает в какое время нужно будет получить новую награду
    //Ну а если сейчас 4 часа+, то метод выдаёт время 4 следующих суток
    System.DateTime minTakeTime(System.DateTime oldDate) {
        // The claim window resets at 4:00 local time. A claim at 02:30 unlocks at 04:00 the same
        // day; a claim at 10:00 unlocks at 04:00 the next day.
        if (oldDate.Hour < 4)
            return new System.DateTime(oldDate.Year, oldDate.Month, oldDate.Day).AddHours(4);
        else
            return new System.DateTime(oldDate.Year, oldDate.Month, oldDate.Day).AddDays(1).AddHours(4);
    }

    //Определяем порядок дня
    private void Awake()
    {
        if (PlayerPrefs.HasKey("IndexReward"))
        {
            indexReward = PlayerPrefs.GetInt("IndexReward");
        }
        else
        {
            indexReward = 0;
        }
        // Restores the early-claim flag so the panel keeps the substituted tile across restarts.
        tookForTomorrow = Saver.isTookForTomorrow;
    }

    //Вначале обновляем время и показываем время
    void Start()
    {
        // Shares the roulette controllers through a static field, so the last SimpleDailyReward to
        // start wins.
        SimpleRouletteDaily.roulette = roulette;
        if (PlayerPrefs.HasKey("LastDailyClaim"))
        {
            string savedDate = PlayerPrefs.GetString("LastDailyClaim");
            if (PlayerPrefs.HasKey("IndexReward"))
            {
                indexReward = PlayerPrefs.GetInt("IndexReward");
            }
            else
            {
                indexReward = 0;
            }

            //Здесь прогружается время следующего получения награды
            DateTime oldDate = Convert.ToDateTime(savedDate, CultureInfo.InvariantCulture);
            DateTime currentNow = DateTime.Now;
            DateTime newTime = minTakeTime(oldDate);
            unlockTime = newTime;

            //Разность этого времени и текущего
            difference = newTime.Subtract(currentNow);

            //Если текущее время больше, чем то, когда можно взять награду, то панель награды "готово", если нет, то "не готово"
            if (newTime < currentNow)
            {
                ready = true;
                RewardTimer.gameObject.SetActive(!ready);
                RewardReady.SetActive(ready);
            }
            else
            {
                ready = false;
                RewardTimer.gameObject.SetActive(!ready);
                RewardReady.SetActive(ready);
            }
        }
        else
        {
            if (PlayerPrefs.HasKey("IndexReward"))
            {
                indexReward = PlayerPrefs.GetInt("IndexReward");
            }
            else
            {
                indexReward = 0;
            }
            // Writes the key so it exists before the first claim.
            PlayerPrefs.SetInt("IndexReward", indexReward);
            ready = true;
            RewardTimer.gameObject.SetActive(!ready);
            RewardReady.SetActive(ready);
        }
    }

    //Получение строки с временем
    private string TimeLeft(TimeSpan t)
    {
        string s = string.Empty;
        // Reads the field difference, not the parameter t.
        if (difference.Days > 0)
        {
            s += difference.Days + " ";
        }
        s += difference.Hours.ToString("D2") + ":" +
                difference.Minutes.ToString("D2") + ":" + difference.Seconds.ToString("D2");
        return s;
    }

    //Обновляет таймер каждую секунду
    void FixedUpdate()
    {
        // Runs at most once per RewardTimerUpdate seconds of game time; the countdown is read off
        // the clock, so time spent paused or in the background counts too.
        if (startRewardTimer <= Time.time && !ready)
        {
            RewardTimer.text = TimeLeft(difference);
            difference = unlockTime.Subtract(DateTime.Now);
            if (difference <= TimeSpan.Zero)
            {
                ready = true;
                RewardTimer.gameObject.SetActive(!ready);
                RewardReady.SetActive(ready);
            }
            startRewardTimer = Time.time + RewardTimerUpdate;
        }
    }

    //Функция, обновляющая интерфейс панели
    public void UpdateRightPart(){
        // PopulateRewards must have run first; past the list the grid holds the block of days around indexReward.
        SimpleRewardUI currentRew = dailyRewardsUI[indexReward % Rewards.Count];
        imageReward.sprite = currentRew.reward.sprite;
        if (currentRew.reward.unit.Length == 0)
        {
            // For money rewards, id is the coin amount, shown with the special multiplier applied.
            textReward.text = (currentRew.id*Saver.SpecX2Mult).ToString();
        }
        else
        {
            textReward.text = LocalizationManager.GetTermTranslation("Telnoza/" + currentRew.reward.unit);
        }
        bool can = CanTake();
        rewardButtonsToday.SetActive(can);
        bool money = currentRew.reward.unit.Length == 0;
        rewardTodayMoney.SetActive(can && money);
        rewardTodayNotMoney.SetActive(can && !money);
        // The early-claim button appears only once per waiting period.
        rewardButtonsTomorrow.SetActive(!can && !tookForTomorrow);
        waitButtons.SetActive(!can && tookForTomorrow);
    }

    public bool IsReady()
    {
        if (!CanTake())
            return false;
        return true;
    }
    
    public void ShowRewardPopUp()
    {
        DeleteRewards();
        PopulateRewards();
        RewardMenu.SetActive(true);
        UpdateRightPart();
    }

    //По этой функции персонаж получает награду. В зависимости от возможности иметь у награды "количество мешков", имеет смысл разделить все награды на типы
    //Для нашего проекта удобно разделить награды на монеты и обычные, дальнейшие награды содержат другую информацию и выводятся иначе
    public void GetDailyReward(int mult){
        SimpleRewardUI currentRew = dailyRewardsUI[indexReward % Rewards.Count];
        if (CanTake()) {
            // This condition is true for every reward unit.
            if (currentRew.reward.unit != "chest" || currentRew.reward.unit == "chest")
            {
                FirebaseAnalytics.LogEvent("Получил_дейли_бонус");
                DateTime newTime = DateTime.Now;
                // Stored in the invariant format, and read back in it with Convert.ToDateTime.
                string strNewtime = Convert.ToString(newTime, CultureInfo.InvariantCulture);
                PlayerPrefs.SetString("LastDailyClaim", strNewtime);
                bool claimNow = true;
                if (indexReward < Rewards.Count)
                {
                    if (currentRew.reward.unit.Length == 0)
                    {
                        currentRew.reward.ClaimReward(currentRew.id * mult);
                    }
                    else
                    {
                        currentRew.reward.ClaimReward(currentRew.id);
                        // Non-money rewards close the panel instead of showing the
                        // congratulations.
                        claimNow = false;
                    }
                }
                else
                {
                    RewardInf.Reward.ClaimReward(makeDailySum(indexReward));
                    imageReward.sprite = RewardInf.Reward.sprite;
                    if (RewardInf.Reward.unit.Length == 0)
                    {
                        textReward.text = LocalizationManager.GetTermTranslation("Telnoza/daily_got_other") + " + " + makeDailySum(indexReward);
                    }
                    else
                    {
                        textReward.text = LocalizationManager.GetTermTranslation("Telnoza/daily_got_other") + LocalizationManager.GetTermTranslation("Telnoza/" + makeDailySum(indexReward));
                        claimNow = false;
                    }
                }
                
                tookForTomorrow = false;
                Saver.isTookForTomorrow = false;
                DateTime newTime2 = minTakeTime(newTime);
                unlockTime = newTime2;
                // Restarts the countdown from the claim moment to the next 4:00.
                difference = newTime2.Subtract(newTime);

                ready = false;
                RewardTimer.gameObject.SetActive(!ready);
                RewardReady.SetActive(ready);
                AudioPlayer.Instance.PlayApplause();
                if (!claimNow)
                {
                    Close();
                }else
                {
                    // Shown before indexReward is advanced, so the text reports the reward just
                    // claimed.
                    textCongrats.text = (dailyRewardsUI[indexReward % Rewards.Count].id * mult * Saver.SpecX2Mult).ToString();
                    Congrats.SetActive(true);
                }
                indexReward++;
                // Wraps the index back to 0 after the last configured reward, so the
                // repeating-reward branch is never kept across claims.
                if (indexReward == Rewards.Count)
                    indexReward = 0;
                PlayerPrefs.SetInt("IndexReward", indexReward);
                // At a wrap, the grid is rebuilt for the new cycle.
                if (indexReward % Rewards.Count == 0)
                {
                    DeleteRewards();
                    PopulateRewards();
                }
                Refresh();
                UpdateRightPart();
            }
        }
    }

    //Взять награду на следующий день
    public void GetDailyRewardForTomorrow()
    {
        // An early claim is allowed only while today's claim is locked, and only once.
        if (!CanTake())
        {
            if (!tookForTomorrow)
            {
                bool claimNow = true;
                FirebaseAnalytics.LogEvent("Получил_дейли_бонус_за_завтра");

                if (indexReward < Rewards.Count)
                {
                    SimpleRewardUI currentRew = dailyRewardsUI[indexReward];
                    // The claim does not change LastDailyClaim, so the normal timer keeps running.
                    currentRew.reward.ClaimReward(currentRew.id);
                    if (Rewards[indexReward].Reward.unit.Length != 0)
                    {
                        claimNow = false;
                    }
                } else
                {
                    RewardInf.Reward.ClaimReward(makeDailySum(indexReward));
                    imageReward.sprite = RewardInf.Reward.sprite;
                    if (RewardInf.Reward.unit.Length == 0)
                    {
                        textReward.text = LocalizationManager.GetTermTranslation("Telnoza/daily_got_other") + " + " + makeDailySum(indexReward);
                    }
                    else
                    {
                        textReward.text = LocalizationManager.GetTermTranslation("Telnoza/daily_got_other") + LocalizationManager.GetTermTranslation("Telnoza/" + makeDailySum(indexReward));
                        claimNow = false;
                    }
                }

                ready = false;
                if (indexReward % Rewards.Count == 0)
                {
                    DeleteRewards();
                    PopulateRewards();
                    Refresh();
                }
                // This flag makes the same index show the previous reward next time, which
                // prevents the same item being given twice.
                tookForTomorrow = true;
                Saver.isTookForTomorrow = true;
                UpdateRewardUI(indexReward);
                UpdateRightPart();
                AudioPlayer.Instance.PlayApplause();

                if (!claimNow)
                    Close();
                else
                {
                    // Uses the tile id after UpdateRewardUI may have swapped it.
                    textCongrats.text = (dailyRewardsUI[indexReward].id * Saver.SpecX2Mult).ToString();
                    Congrats.SetActive(true);
                }
            }
        }
    }
	
	//Просто закрыть панель награды
    public void Close()
    {
        RewardMenu.SetActive(false);
    }

    //Обновление цвета плашек начисления награды
    public void Refresh(){
        for(int i = 0; i < dailyRewardsUI.Count; i++){
            if(i < indexReward){
                dailyRewardsUI[i].state = SimpleRewardUI.DailyRewardState.CLAIMED;
            }
            else if(i == indexReward){
                dailyRewardsUI[i].state = SimpleRewardUI.DailyRewardState.UNCLAIMED_AVAILABLE;
            }
            else{
                dailyRewardsUI[i].state = SimpleRewardUI.DailyRewardState.UNCLAIMED_UNAVAILABLE;
            }
            dailyRewardsUI[i].Refresh();
        }
    }

    //Проверка, можно ли в данный момент взять награду
    public bool CanTake(){
        if (PlayerPrefs.HasKey("LastDailyClaim")){
            string savedDate = PlayerPrefs.GetString("LastDailyClaim");
            DateTime oldDate = Convert.ToDateTime(savedDate, CultureInfo.InvariantCulture);
            DateTime currentNow = DateTime.Now;
            DateTime newTime = minTakeTime(oldDate);
            TimeSpan difference = newTime.Subtract(currentNow);
            // Overwrites the timer text with raw TimeSpan formatting until the next FixedUpdate
            // tick.
            RewardTimer.text = difference.ToString();
            if (newTime < currentNow)
            {
                return true;
            }else
            {
                return false;
            }
        }
        // With no saved claim, a reward is always available.
        return true;
    }

    //Ресетнуть время
    public void DeleteInfo()
    {
        PlayerPrefs.DeleteKey("LastDailyClaim");
        // Re-runs Start so the ready state and timer UI reflect the removed key.
        Start();
        DeleteRewards();
        PopulateRewards();
        UpdateRightPart();
    }
    //Разыскать все Save'ы относящиеся к дейли и сбросить их
    public void DeleteAllDaily()
    {
        PlayerPrefs.DeleteKey("LastDailyClaim");
        PlayerPrefs.DeleteKey("IndexReward");
        tookForTomorrow = false;
        Saver.isTookForTomorrow = false;
        Start();
        Refresh();
    }

    //Создание структуры награды, она состоит из константной награды и id. Описание константной награды можно найти во всех награждениях (Money/GunDaily/Hero)
    [Serializable]
    public class RewardStruct
    {
        public SimplyReward Reward;
        public int id;
    }
}
