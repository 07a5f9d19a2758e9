/*
 * Stores the player's progress, purchases and settings in ObscuredPrefs, reading every value from
 * the store on each get and writing it straight back on each set. Several progress records are
 * strings with one '0' or '1' character per skin, arena or achievement, changed by copying into a
 * StringBuilder, flipping one character and writing the whole string back. Unlocked skins are
 * tracked in two long bitmasks and a two-digit sort string, which MakeAvailable keeps in step with
 * the unlocked-skin counter. Some setters also push the change to the money UI, the audio mixer or
 * the character screen when those singletons exist.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public static class Saver
{
    public static ObscuredInt money
    {
        get
        {
            // Read from the store on every access, with 0 for a fresh install; nothing is cached,
            // so the value here is always the stored one.
            return ObscuredPrefs.GetInt("money", 0);
        }
        set
        {
            // Inc runs when the new total is above the stored one, otherwise Dec, so setting the
            // same amount also goes through Dec. Both receive the new total, not the difference.
            // As in AddMoney, the controller is optional: the money UI may not exist yet.
            if (MoneyController.instance != null)
            {
                // The money getter still returns the old stored total at this point, because the
                // write happens only after the controller has been told.
                if (value > money)
                {
                    MoneyController.instance.Inc(value);
                }
                else
                {
                    MoneyController.instance.Dec(value);
                }
            }
            
            // The write comes after Inc or Dec, so code run inside them that reads Saver.money
            // still sees the previous total.
            ObscuredPrefs.SetInt("money", value);
        }
    }
    /// <summary>
    /// Read-only here, with a default of 52. It is the loop bound in GetSortingPositionForChar and
    /// DebugSkins, so it must not exceed the number of two-character slots in charSorting.
    /// </summary>
    public static ObscuredInt charsCount
    {
        get
        {
                return ObscuredPrefs.GetInt("charsCount", 52);
        }

    }

    /// <summary>
    /// Adds value times SpecX2Mult to the stored total. For example, with the multiplier at 2,
    /// value 50 and a balance of 100, the new total is 2*50+100 = 200.
    /// </summary>
    public static void AddMoney(int value)
    {
        int newMonValue = Saver.SpecX2Mult * value + money;
        // Like the money setter, Inc receives the new total rather than the amount added.
        if (MoneyController.instance != null)
            MoneyController.instance.Inc(newMonValue);
        // Writes the key directly rather than going through the money setter, so Dec is never
        // called from here, even for a negative value.
        ObscuredPrefs.SetInt("money", newMonValue);
    }



    public static ObscuredString charSorting
    {
        get
        {
            // Each two-character slot holds one zero-padded skin number, and the slot's index is
            // that skin's position in the list. MakeAvailable moves newly unlocked skins into the
            // front slots.
            return ObscuredPrefs.GetString("charSorting", "01020304050607080910111213141516171819202122232425262728293031513233343536373839404142434445465247484950");
        }
        set
        {
            ObscuredPrefs.SetString("charSorting", value);
        }
    }

    /// <summary>
    ///  Stash for characters defeated 
    /// </summary>
    public static ObscuredString charDefeated
    {
        get
        {
            return ObscuredPrefs.GetString("charDefeated", "0000000000000000000000000000000000000000000000000000");
        }
        set
        {
            ObscuredPrefs.SetString("charDefeated", value);
        }
    }



    /// <summary>
    /// skinNo is 1-based, so skin 1 uses character 0. An index past the end of the string makes the
    /// StringBuilder indexer throw.
    /// </summary>
    public static void SetDefeatedChar(int skinNo)
    {
        var tempSB = new System.Text.StringBuilder(charDefeated);

        // The full-string check runs only when a character changes from '0' to '1', so Dominator
        // is sent once, when the last skin is marked, not on every later call.
        if (tempSB[skinNo - 1] == '0')
        {
            tempSB[skinNo - 1] = '1';

            if (tempSB.ToString() == "1111111111111111111111111111111111111111111111111111")
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.Dominator);
            }
        }

        // The string is written back even when nothing changed.
        charDefeated = tempSB.ToString();

    }

    /// <summary>
    ///  Stash for people defeated player
    /// </summary>
    public static ObscuredString charWinner
    {
        get
        {
            return ObscuredPrefs.GetString("charWinner", "0000000000000000000000000000000000000000000000000000");
        }
        set
        {
            ObscuredPrefs.SetString("charWinner", value);
        }
    }

    /// <summary>
    /// Uses the same scheme as SetDefeatedChar on charWinner: 1-based skinNo, one flip per skin,
    /// and Master is sent when the string becomes all ones.
    /// </summary>
    public static void SetWinnerChar(int skinNo)
    {
        var tempSB = new System.Text.StringBuilder(charWinner);

        if (tempSB[skinNo - 1] == '0')
        {
            tempSB[skinNo - 1] = '1';

            if (tempSB.ToString() == "1111111111111111111111111111111111111111111111111111")
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.Master);
            }
        }

        charWinner = tempSB.ToString();
    }

    /// <summary>
    ///  Won Arenas stash
    /// </summary>
    public static ObscuredString arenaWins
    {
        get
        {
            return ObscuredPrefs.GetString("arenaWins", "000000000");
        }
        set
        {
            ObscuredPrefs.SetString("arenaWins", value);
        }
    }
    /// <summary>
    /// Unlike the skin methods, arenaNo is 0-based: arena 0 is the first of the nine characters.
    /// AllBacks is sent when the ninth distinct arena is marked.
    /// </summary>
    public static void SetWinnerArena(int arenaNo)
    {
        var tempSB = new System.Text.StringBuilder(arenaWins);

        if (tempSB[arenaNo] == '0')
        {
            tempSB[arenaNo] = '1';
            if (tempSB.ToString() == "111111111")
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.AllBacks);
            }
        }


        arenaWins = tempSB.ToString();
    }

    public static ObscuredString achievesNew
    {
        get
        {
            return ObscuredPrefs.GetString("achievesNew", "0000000000000000000000");//22 achieves got
        }
        set
        {
            ObscuredPrefs.SetString("achievesNew", value);
        }
    }
    /// <summary>
    /// achieveNum is 0-based. The character is set or cleared whatever it held before, so repeated
    /// calls with the same arguments leave the string unchanged.
    /// </summary>
    public static void SetNewAchieve(int achieveNum, bool turnOn)
    {
        var tempSB = new System.Text.StringBuilder(achievesNew);

        if (turnOn)
        {
            tempSB[achieveNum] = '1';// become brand new
        }
        else
        {
            tempSB[achieveNum] = '0';
        }

        achievesNew = tempSB.ToString();

    }

    /// <summary>
    ///  brand new boxers Within the hall of Fame!
    /// </summary>
    public static ObscuredString BoxersNew
    {
        get
        {
            // The first slot defaults to '0' and all later slots to '1', so skin 1 starts without
            // the new flag and every other skin starts with it.
            return ObscuredPrefs.GetString("BoxersNew", "0111111111111111111111111111111111111111111111111111");
        }
        set
        {
            ObscuredPrefs.SetString("BoxersNew", value);
        }
    }

    /// <summary>
    /// skinNo is 1-based. Clearing an already-cleared flag has no effect, but the string is still
    /// rewritten.
    /// </summary>
    public static void RemoveNewSign(int skinNo)
    {
        var tempSB = new System.Text.StringBuilder(BoxersNew);

        if (tempSB[skinNo - 1] == '1')
        {
            tempSB[skinNo - 1] = '0';
        }


        BoxersNew = tempSB.ToString();

    }

    /// <summary>
    /// Reads the flag for a 1-based skinNo without changing anything stored.
    /// </summary>
    public static bool BoxerIsNew(int skinNo)
    {
        var tempSB = new System.Text.StringBuilder(BoxersNew);


        return tempSB[skinNo - 1] == '1';
    }




    /// <summary>
    /// Reading this property also applies the stored choice to the mixer, so a get after scene load
    /// restores the music level as well as returning it.
    /// </summary>
    public static bool musicVolume
    {
        get
        {
            bool musicVolume = ObscuredPrefs.GetBool("musicVolume", true);
            if (AudioManager.Instance == null)
                return musicVolume;

            // When off, -80 dB is used, which is the bottom of a Unity mixer's attenuation range.
            if (musicVolume == true)
                AudioManager.Instance.MasterMixer.SetFloat("musicVolume", -7.77f);
            else
                AudioManager.Instance.MasterMixer.SetFloat("musicVolume", -80f);



            return musicVolume;
        }
        set
        {
            // When no AudioManager exists, the setter returns before storing anything, so the new
            // choice is not saved.
            if (AudioManager.Instance == null)
                return;

            ObscuredPrefs.SetBool("musicVolume", value);
            // The choice is also mirrored as 1 or 0 in plain PlayerPrefs under a key with
            // different casing. Both stores are written together, and DeleteAll clears both.
            PlayerPrefs.SetInt("MusicVolume", value ? 1 : 0);
            if (value == true)
                AudioManager.Instance.MasterMixer.SetFloat("musicVolume", -7.77f);
            else
                AudioManager.Instance.MasterMixer.SetFloat("musicVolume", -80f);


        }
    }

    /// <summary>
    /// Follows the same pattern as musicVolume: a get applies the level to the mixer, and a set is
    /// skipped without an AudioManager. The on-level is 0 dB.
    /// </summary>
    public static bool soundVolume
    {
        get
        {
            bool soundVolume = ObscuredPrefs.GetBool("soundVolume", true);
            if (AudioManager.Instance == null)
                return soundVolume;
            if (soundVolume == true)
                AudioManager.Instance.MasterMixer.SetFloat("soundVolume", 0f);
            else
                AudioManager.Instance.MasterMixer.SetFloat("soundVolume", -80f);


            return soundVolume;
        }
        set
        {
            if (AudioManager.Instance == null)
                return;
            ObscuredPrefs.SetBool("soundVolume", value);
            PlayerPrefs.SetInt("SoundVolume", value ? 1 : 0);


            if (value == true)
                AudioManager.Instance.MasterMixer.SetFloat("soundVolume", 0f);
            else
                AudioManager.Instance.MasterMixer.SetFloat("soundVolume", -80f);

        }
    }

    /// <summary>
    /// Defaults to true, so it reads true until something stores false.
    /// </summary>
    public static bool isFirstTime
    {
        get
        {
            return ObscuredPrefs.GetBool("isFirstTime", true);
        }
        set
        {
            ObscuredPrefs.SetBool("isFirstTime", value);
        }
    }

    public static ObscuredString actualVersion
    {
        get
        {
            return ObscuredPrefs.GetString("actualVersion", "1.0");
        }
        set
        {
            ObscuredPrefs.SetString("actualVersion", value);
        }
    }

    /// <summary>
    /// Unlike the other flags around it, this one defaults to true.
    /// </summary>
    public static bool updateShowed
    {
        get
        {
            return ObscuredPrefs.GetBool("updateShowed", true);
            
        }
        set
        {
            ObscuredPrefs.SetBool("updateShowed", value);
        }
    }

    public static bool isSubscribed
    {
        get
        {
            return ObscuredPrefs.GetBool("isSubscribed", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isSubscribed", value);
        }
    }

    public static bool isPopUpShowed
    {
        get
        {
            return ObscuredPrefs.GetBool("isPopUpShowed", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isPopUpShowed", value);
        }
    }
    public static bool isTookLootBoxFree
    {
        get
        {
            return ObscuredPrefs.GetBool("isTookLootBoxFree", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isTookLootBoxFree", value);
        }
    }

    /// <summary>
    /// Defaults to 1, which is the skin unlocked by availableSkins' default bit.
    /// </summary>
    public static ObscuredInt baseSkinNum
    {
        get
        {
            return ObscuredPrefs.GetInt("baseSkinNum" , 1);
        }
        set
        {
            ObscuredPrefs.SetInt("baseSkinNum", value);
        }
    }
    public static ObscuredInt championSkinNum
    {
        get
        {
            // -1 is both the default and the value ResetChampionProgress writes back.
            return ObscuredPrefs.GetInt("championSkinNum", -1);
        }
        set
        {
            ObscuredPrefs.SetInt("championSkinNum", value);
        }
    }
    public static ObscuredInt lastEnemySkin
    {
        get
        {
            return ObscuredPrefs.GetInt("lastEnemySkin", -1);
        }
        set
        {
            ObscuredPrefs.SetInt("lastEnemySkin", value);
        }
    }
    public static ObscuredInt availableCup
    {
        get
        {
            return ObscuredPrefs.GetInt("availableCup" , 0);
        }
        set
        {
            ObscuredPrefs.SetInt("availableCup", value);
        }
    }
    public static ObscuredInt EnemySkinNum
    {
        get
        {
            return ObscuredPrefs.GetInt("EnemySkinNum", -1);
        }
        set
        {
            ObscuredPrefs.SetInt("EnemySkinNum", value);
        }
    }

    public static WinFailStatus winFailStatus
    {
        get
        {
            // The enum is stored as its int value and cast back without a range check. A fresh
            // install reads the enum member whose value is 0.
            return (WinFailStatus)ObscuredPrefs.GetInt("winFailStatus", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("winFailStatus", (int)value);
        }
    }

    /// <summary>
    /// Clears both the obscured store and plain PlayerPrefs, including the volume mirrors. After
    /// this call every getter returns its default.
    /// </summary>
    public static void DeleteAll()
    {
        ObscuredPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();
    }


    public static ObscuredInt championSetNum
    {
        get
        {
            // Defaults to -1. ResetChampionProgress restores it to that value.
            return ObscuredPrefs.GetInt("championSetNum", -1);
        }
        set
        {
            ObscuredPrefs.SetInt("championSetNum", value);
        }
    }
    public static ObscuredInt championCountKill
    {
        get
        {
            return ObscuredPrefs.GetInt("championCountKill", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("championCountKill", value);
        }
    }
    public static ObscuredInt championSetLeght
    {
        get
        {
            return ObscuredPrefs.GetInt("championSetLeght", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("championSetLeght", value);
        }
    }



    public static bool isRandomEnemy
    {
        get
        {
            return ObscuredPrefs.GetBool("isRandomEnemy", true);

        }
        set
        {
            ObscuredPrefs.SetBool("isRandomEnemy", value);
        }
    }


    public static bool isAdsEnabled
    {
        get
        {
            return ObscuredPrefs.GetBool("isAdsEnabled", true);
        }
        set
        {
            ObscuredPrefs.SetBool("isAdsEnabled", value);
        }
    }

    /// <summary>
    /// These are held only in memory under no prefs key, each with four entries, so changes to them
    /// do not survive a restart.
    /// </summary>
    public static ObscuredInt[] championWinFightPrices = new ObscuredInt[]
    {
        50,
        100,
        200,
        300
    };

    public static ObscuredInt[] championRespPrices = new ObscuredInt[]
    {
        250,
        500,
        750,
        1000
    };

    public static bool isTookForTomorrow
    {
        get
        {
            return ObscuredPrefs.GetBool("isTookForTomorrow", false);
        }
        set
        {
            ObscuredPrefs.SetBool("isTookForTomorrow", value);
        }
    }
    public static bool isChampionship
    {
        get
        {
            return ObscuredPrefs.GetBool("isChampionship", false);
        }
        set
        {
            ObscuredPrefs.SetBool("isChampionship", value);
        }
    }

    public static bool isHotSeat
    {
        get
        {
            return ObscuredPrefs.GetBool("isHotSeat", false);
        }
        set
        {
            ObscuredPrefs.SetBool("isHotSeat", value);
        }
    }


    public static bool isTookRouletteHero
    {
        get
        {
            return ObscuredPrefs.GetBool("isTookRouletteHero", false);
        }
        set
        {
            ObscuredPrefs.SetBool("isTookRouletteHero", value);
        }
    }



    public static ObscuredInt LeftPlayerSkin
    {
        get
        {
            return ObscuredPrefs.GetInt("LeftPlayerSkin", 1);
        }
        set
        {
            ObscuredPrefs.SetInt("LeftPlayerSkin", value);
        }
    }

    public static ObscuredInt RightPlayerSkin
    {
        get
        {
            return ObscuredPrefs.GetInt("RightPlayerSkin", 1);
        }
        set
        {
            ObscuredPrefs.SetInt("RightPlayerSkin", value);
        }
    }

    public static ObscuredInt BonusToShow
    {
        get
        {
            return ObscuredPrefs.GetInt("BonusToShow", 1);
        }
        set
        {
            ObscuredPrefs.SetInt("BonusToShow", value);
        }
    }


    public static bool isChampionshipFightEnded
    {
        get
        {
            // Defaults to true, so a fresh install reads as having no championship fight in
            // progress.
            return ObscuredPrefs.GetBool("isChampionshipFightEnded", true);
        }
        set
        {
            ObscuredPrefs.SetBool("isChampionshipFightEnded", value);
        }
    }

    public static ObscuredLong availableSkins
    {
        get
        {
            // Bit n set means skin n+1 is unlocked, for skins 1 to 25. The default of 1 sets only
            // bit 0, which unlocks skin 1.
            return ObscuredPrefs.GetLong("availableSkins", 1);
        }
        set
        {
            ObscuredPrefs.SetLong("availableSkins", value);
        }
    }
    public static ObscuredLong availableSkins2
    {
        get
        {
            // Bit n set means skin n+26 is unlocked. It defaults to 0, so no skin above 25 starts
            // unlocked.
            return ObscuredPrefs.GetLong("availableSkins2", 0);
        }
        set
        {
            ObscuredPrefs.SetLong("availableSkins2", value);
        }
    }
    /// <summary>
    /// Skins 1 to 25 are checked in availableSkins and higher skins in availableSkins2. For
    /// example, skin 30 reads bit 30-1-25 = 4 of availableSkins2.
    /// </summary>
    public static bool SkinIsAvailable(int skinNo)
    {
        if (skinNo > 25)
        {
            // Shifting the wanted bit down to bit 0 and taking the remainder mod 2 reads that
            // single bit.
            if ((Saver.availableSkins2 >> (skinNo - 1 - 25)) % 2 == 1)
            {
                return true;
            }
            else
                return false;
        }
        else
        {
            if ((Saver.availableSkins >> (skinNo - 1)) % 2 == 1)
            {
                return true;
            }
            else
                return false;
        }
    }

    public static ObscuredInt unlockedSkinsCount
    {
        get
        {
             // Defaults to 1, matching the single skin set in availableSkins. MakeAvailable uses
             // it as the slot where the next unlocked skin is inserted.
             return ObscuredPrefs.GetInt("unlockedSkinsCount", 1);
        }
        set
        {
            ObscuredPrefs.SetInt("unlockedSkinsCount", value);
        }
    }

    /// <summary>
    /// currentPos is 0-based and reads characters currentPos*2 and currentPos*2+1. For example,
    /// position 3 reads characters 6 and 7, and "07" converts to 7.
    /// </summary>
    public static int GetSkinInSortPosition(int currentPos)//from 0 okay
    {
        string charSortingStr = charSorting;

        return System.Convert.ToInt32(charSortingStr.Substring(currentPos * 2, 2));
    }

    /// <summary>
    /// Looks up the 0-based slot of a skin number in charSorting. It is the inverse of
    /// GetSkinInSortPosition.
    /// </summary>
    public static int GetSortingPositionForChar(int skinNo)
    {
        string skinNoStr;
        int position = 0;

        // Pads the number to two digits so it matches the slot format, for example 7 becomes "07".
        if (skinNo < 10)
        {
            skinNoStr = "0" + skinNo.ToString();
        }
        else
        {
            skinNoStr = skinNo.ToString();
        }

        string charSortingStr = charSorting;

        for (int i = 0; i < charsCount; i++)
        {
            // Both strings are two characters long, so Contains matches only an exact slot.
            if (charSortingStr.Substring(i * 2, 2).Contains(skinNoStr))
            {
                position = i;
                break;
            }
        }

        // If no slot matches, this returns 0, which cannot be told apart from a skin found in the
        // first slot.
        return position;
    }

    /// <summary>
    /// Does nothing to storage when the skin's bit is already set. Otherwise it moves the skin's
    /// slot in charSorting to the end of the unlocked block, increments the counter, sets the bit
    /// and notifies the UI and achievements.
    /// </summary>
    public static void MakeAvailable(int skinNo, bool show = true)
    {
        // Captured before charSorting changes, so SwitchAvatars receives the slot the skin held
        // before the move.
        int sortingPosition = Saver.GetSortingPositionForChar(skinNo);
        if (skinNo > 25)
        {
            if ((Saver.availableSkins2 >> (skinNo - 1 - 25)) % 2 == 0)
            {
                string charSortingStr = charSorting;

                // Removes the skin's two characters. Later slots shift left by one, and earlier
                // slots, including the unlocked block, stay in place.
                charSortingStr = charSortingStr.Remove(Saver.GetSortingPositionForChar(skinNo) * 2, 2);

                // No padding is needed, because every skin in this branch is above 25 and
                // therefore has two digits.
                string skinNoStr = skinNo.ToString();

                // Inserts at the first slot after the unlocked block. For example, with 1
                // unlocked, skin 30 goes to characters 2 and 3, which is slot 1, and the counter
                // becomes 2.
                charSorting = charSortingStr.Insert(unlockedSkinsCount * 2, skinNoStr);

                unlockedSkinsCount++;

                // The bit was checked to be clear above, so adding 1 << (skinNo-26) sets exactly
                // that bit.
                availableSkins2 += 1 << (skinNo - 1 - 25);

                if (CharacterSelection.instance != null)
                    CharacterSelection.instance.SwitchAvatars(sortingPosition, skinNo);

                if (show && MainMenu_manager.instance != null)
                    MainMenu_manager.instance.ShowNewSkinPopup(skinNo);

                if (BattleStats.instance != null)
                {
                    BattleStats.instance.UpdateAchievement(AchievementEnum.Collector);
                }
            }


        }
        else if ((Saver.availableSkins >> (skinNo - 1)) % 2 == 0)
        {
            string charSortingStr = charSorting;

            charSortingStr = charSortingStr.Remove(Saver.GetSortingPositionForChar(skinNo) * 2, 2);

            string skinNoStr;

            if (skinNo < 10)
            {
                skinNoStr = "0" + skinNo.ToString();
            }
            else
            {
                skinNoStr = skinNo.ToString();
            }

            // Inserts into the same slot as the other branch; the padding above keeps the slot two
            // characters wide.
            charSorting = charSortingStr.Insert(unlockedSkinsCount * 2, skinNoStr);

            unlockedSkinsCount++;

            // The bit was confirmed clear, so this addition sets only bit skinNo-1.
            availableSkins += 1 << (skinNo - 1);

            if (CharacterSelection.instance != null)
                CharacterSelection.instance.SwitchAvatars(sortingPosition, skinNo);

            if (show && MainMenu_manager.instance != null)
                MainMenu_manager.instance.ShowNewSkinPopup(skinNo);

            if (BattleStats.instance != null)
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.Collector);
            }

        }

        // Runs whether or not the skin was newly unlocked by this call.
        if (CharacterSelection.instance != null)
        {
            CharacterSelection.instance.ShowNewSign(skinNo);

        }
    }

    /// <summary>
    /// Logs one character per skin in charsCount order, '1' for unlocked and '0' for locked.
    /// </summary>
    public static void DebugSkins()
    {
        string debugstring = string.Empty;
        for (int i = 1; i <= charsCount; i++)
        {
            // Skin numbers are 1-based, as SkinIsAvailable takes them.
            debugstring +=  SkinIsAvailable(i) ? "1" : "0";
        }
        Debug.Log(debugstring);
    }

    public static int GetAchievementScore(AchievementEnum index)
    {
        // Scores use one key per enum value, made by appending the value's integer, and a missing
        // key gives the library's default.
        return ObscuredPrefs.GetInt("achievementsScore" + ((int)index).ToString());
    }

    public static void AddAchievementScore(AchievementEnum index, int value)
    {
        // This is a read-modify-write on the same key. Both ways of appending the int produce the
        // same key text.
        ObscuredPrefs.SetInt("achievementsScore" + ((int)index).ToString(), ObscuredPrefs.GetInt("achievementsScore" + (int)index) + value);
    }

    public static int GetAchievementLevel(AchievementEnum index)
    {
        return ObscuredPrefs.GetInt("achievementsLevel" + ((int)index).ToString());
    }

    /// <summary>
    /// Adds 1 to the stored level. A missing key starts from the library's default.
    /// </summary>
    public static void IncrementAchievementLevel(AchievementEnum index)
    {
        ObscuredPrefs.SetInt("achievementsLevel" + ((int)index).ToString(), ObscuredPrefs.GetInt("achievementsLevel" + (int)index) + 1);
    }

    public static void SetAchievementLevel(AchievementEnum index, int value)
    {
        ObscuredPrefs.SetInt("achievementsLevel" + ((int)index).ToString(), value);
    }

    public static bool GotNewAchievement
    {
        get
        {
            return ObscuredPrefs.GetBool("GotNewAchievement", false);
        }
        set
        {
            ObscuredPrefs.SetBool("GotNewAchievement", value);
        }
    }



    public static bool IsStartedPVP
    {
        get
        {
            return ObscuredPrefs.GetBool("IsStartedPVP", false);
        }
        set
        {
            ObscuredPrefs.SetBool("IsStartedPVP", value);
        }
    }

    public static ObscuredInt PVPWins
    {
        get
        {
            return ObscuredPrefs.GetInt("PVPWins", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("PVPWins", value);

        }
    }



    public static ObscuredInt Ads15SkippedAfterFight
    {
        get
        {
            return ObscuredPrefs.GetInt("Ads15SkippedAfterFight", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("Ads15SkippedAfterFight", value);

        }
    }

    public static ObscuredInt Ads30SkippedAfterFight
    {
        get
        {
            return ObscuredPrefs.GetInt("Ads30SkippedAfterFight", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("Ads30SkippedAfterFight", value);

        }
    }

    public static ObscuredInt AdsWatched
    {
        get
        {
            return ObscuredPrefs.GetInt("AdsWatched", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("AdsWatched", value);

        }
    }

    public static bool isAdsShownAF
    {
        get
        {
            return ObscuredPrefs.GetBool("isAdsShownAF", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isAdsShownAF", value);
        }
    }



    public static bool isSpecX2Bought
    {
        get
        {
            return ObscuredPrefs.GetBool("isSpecX2Bought", false);

        }
        set
        {
            // Assigning this property stores a multiplier of 2 whatever value is given. SpecX2Mult
            // has no setter, so this is where it changes, and AddMoney reads it.
            ObscuredPrefs.SetInt("SpecX2Mult", 2);
            ObscuredPrefs.SetBool("isSpecX2Bought", value);
        }
    }
    /// <summary>
    /// Read-only here, with a default of 1, so AddMoney adds the amount unchanged until
    /// isSpecX2Bought is assigned.
    /// </summary>
    public static ObscuredInt SpecX2Mult
    {
        get
        {
            return ObscuredPrefs.GetInt("SpecX2Mult", 1);

        }

    }
    public static bool isStartBought
    {
        get
        {
            return ObscuredPrefs.GetBool("isStartBought", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isStartBought", value);
        }
    }
    public static bool isLadiesBought
    {
        get
        {
            return ObscuredPrefs.GetBool("isLadiesBought", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isLadiesBought", value);
        }
    }
    public static bool isAllCharsBought
    {
        get
        {
            return ObscuredPrefs.GetBool("isAllCharsBought", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isAllCharsBought", value);
        }
    }

    public static bool isRated
    {
        get
        {
            return ObscuredPrefs.GetBool("isRated", false);

        }
        set
        {
            ObscuredPrefs.SetBool("isRated", value);
        }
    }
    public static ObscuredInt GamesCount
    {
        get
        {
            return ObscuredPrefs.GetInt("GamesCount", 0);

        }
        set
        {
            ObscuredPrefs.SetInt("GamesCount", value);
        }
    }

    public static ObscuredInt AllSkippedAfterFight
    {
        get
        {
            return ObscuredPrefs.GetInt("AllSkippedAfterFight", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("AllSkippedAfterFight", value);

        }
    }
    public static ObscuredInt PVPLoses
    {
        get
        {
            return ObscuredPrefs.GetInt("PVPLoses", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("PVPLoses", value);

        }
    }
    public static string LastRecordName
    {
        get
        {
            // Stored and returned as a plain string, with an empty string when the key is missing.
            return ObscuredPrefs.GetString("LastRecordName", string.Empty);
        }
        set
        {
            ObscuredPrefs.SetString("LastRecordName", value);

        }
    }
    public static ObscuredInt WinsCount
    {
        get
        {
            return ObscuredPrefs.GetInt("WinsCount", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("WinsCount", value);

        }
    }
    public static ObscuredInt LastDayWin
    {
        get
        {
            return ObscuredPrefs.GetInt("LastDayWin", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("LastDayWin", value);

        }
    }

    public static ObscuredInt LastDayPlayed
    {
        get
        {
            return ObscuredPrefs.GetInt("LastDayPlayed", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("LastDayPlayed", value);

        }
    }
    public static ObscuredInt DummiesDestroyed
    {
        get
        {
            return ObscuredPrefs.GetInt("DummiesDestroyed", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("DummiesDestroyed", value);

        }
    }
    public static ObscuredInt MinigameToothIndex
    {
        get
        {
            // The prefs key differs from the property name. Renaming one without the other would
            // make stored values unreadable.
            return ObscuredPrefs.GetInt("MinigameToothNeeded", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("MinigameToothNeeded", value);

        }
    }

    public static ObscuredInt KillStreak
    {
        get
        {
            return ObscuredPrefs.GetInt("KillStreak", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("KillStreak", value);

        }
    }

    /// <summary>
    /// Writes each of the four championship fields back to the same default its getter returns on a
    /// fresh install.
    /// </summary>
    public static void ResetChampionProgress()
    {
        championCountKill = 0;
        championSetLeght = 0;
        championSetNum = -1;
        championSkinNum = -1;
    }
}
