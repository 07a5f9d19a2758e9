/*
 * Runs a horizontal reward roulette. It draws one reward by weight, then lays out a shuffled strip
 * of coin and avatar tiles with the chosen tile at index length - 5. It then tweens the strip
 * until that tile reaches x = 0 and reveals the amount or character name. RouletteStart calls
 * Create and then ChosePointAnim; both depend on length and currentReward, which Create sets.
 * GetReward pays currentReward once per spin, guarded by isGettedFlag. Update plays a tick sound
 * every 250 units the strip scrolls left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Firebase.Analytics;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class WeightedRandomization
{
    /// <summary>
    /// Returns default for an empty list. Otherwise it draws rand in 0..total-1 and walks
    /// cumulative ranges. Example weights 2, 3, 5: total 10, rand 4. The first element checks 0 and
    /// 1, neither of which is &gt;= 4. The second checks 2, 3 and 4, and returns at 4. Zero-weight
    /// elements add no range while walking.
    /// </summary>
    public static T Choose<T>(List<T> list) where T : IWeighted
    {
        if (list.Count == 0)
        {
            return default;
        }

        var totalprobability = 0;
        foreach (var c in list)
        {
            totalprobability += c.probability;
        }

        // The integer overload of Range excludes the upper bound.
        var rand = UnityEngine.Random.Range(0, totalprobability);
        var currentprobability = 0;
        foreach (var c in list)
        {
            for (var i = currentprobability; i < c.probability + currentprobability; i++)
            {
                if (i >= rand)
                {
                    return c;
                }
            }

            currentprobability += c.probability;
        }

        // Reached only when no range matched the draw.
        return list.First();
    }
    
    
}

/// <summary>
/// One roulette slot. For Coin, num is a coin amount; for Character, it is a skin number. Only coin
/// slots set prefab.
/// </summary>
struct RandomInfo : IWeighted
{
    public int num;
    public PointType type;
    public GameObject prefab;

    public int probability { get; set; }
}

public class RouletteController : MonoBehaviour
{
    /// <summary>
    /// When set, OnEnable starts a spin immediately.
    /// </summary>
    [SerializeField] private bool isTest;
    [SerializeField] private CoinInfo[] coins;
    [SerializeField] private AvatarInfo[] avatars;
    [SerializeField] private GameObject redBack;
    [SerializeField] private GameObject panel;
    [SerializeField] private RectTransform parent;
    [SerializeField] private Text counter;
    /// <summary>
    /// Recomputed by Create on every spin, so the serialized value is replaced before
    /// ChosePointAnim reads it.
    /// </summary>
    [SerializeField] private int length = 30;
    /// <summary>
    /// Horizontal spacing between tiles; ChosePointAnim uses the same value to compute the end
    /// position.
    /// </summary>
    [SerializeField] private float distance = 300;
    [SerializeField] private float startDelay = 1;
    [SerializeField] private float time = 3;
    [SerializeField] private GameObject button;
    [SerializeField] private GameObject buttonX2;
    private RandomInfo currentReward;
    /// <summary>
    /// Makes GetReward pay out once per spin; a new spin or a Rewind resets it.
    /// </summary>
    private bool isGettedFlag = false;

    public bool lootBox;

    /// <summary>
    /// mult multiplies only coin rewards, so 150 coins with mult 2 adds 300. A character reward
    /// just unlocks the skin. Only the base button is hidden here.
    /// </summary>
    public void GetReward(int mult = 1)
    {
        if (isGettedFlag) return;
        button.gameObject.SetActive(false);
        isGettedFlag = true;
        if (currentReward.type == PointType.Coin)
        {
            Saver.money += currentReward.num * mult;
            AudioPlayer.Instance.PlayApplause();
            MainMenu_manager.instance.MoneyCongrats.text = (currentReward.num * mult).ToString();
            MainMenu_manager.instance.MoneyCongratsGO.SetActive(true);
        }
        else
        {
            Saver.MakeAvailable(currentReward.num);
        }

        BattleStats.instance.UpdateAchievement(AchievementEnum.OpenChests);
    }

    /// <summary>
    /// Static callback, run at most once while Saver.isPopUpShowed is false, when an open roulette
    /// is closed.
    /// </summary>
    public static UnityEvent ue = null;

    public void DisableRoulette()
    {
        // Acts only while the panel is open, so repeated calls do nothing.
        if (panel.activeSelf)
        {
            panel.SetActive(false);

            counter.text = String.Empty;
            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop and every tile is removed.
            for (int i = 0; i < parent.childCount; i++)
            {
                Destroy(parent.GetChild(i).gameObject);
            }

            if (ue!=null && !Saver.isPopUpShowed)
            {
                ue.Invoke();
                Saver.isPopUpShowed = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds a fresh strip at the start position without showing the panel or starting the
    /// animation.
    /// </summary>
    private void Rewind()
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }

        parent.anchoredPosition = Vector2.zero;
        lastStep = parent.anchoredPosition;
        counter.gameObject.SetActive(false);
        isGettedFlag = false;
        Create();
    }

    public void FreeLootBox()
    {
        if (!Saver.isTookLootBoxFree)
        {
            RouletteStart();
            // The flag is set after the spin starts, so only the first call while it is false
            // spins.
            Saver.isTookLootBoxFree = true;
        }
    }

    public void RouletteStart()
    {
        if (lootBox)
        {
            FirebaseAnalytics.LogEvent("Открыл_Профи_сундук");
        }
        else
        {
            FirebaseAnalytics.LogEvent("Открыл_простой_сундук");
        }

        counter.gameObject.SetActive(false);
        isGettedFlag = false;
        if (buttonX2 != null)
        {
            buttonX2.SetActive(false);
        }

        // The strip and the tick tracker both go back to zero so Update does not fire ticks for
        // the reset jump.
        parent.anchoredPosition = Vector2.zero;
        lastStep = Vector2.zero;
        // Create must run before ChosePointAnim because it sets currentReward and length, which
        // the animation reads.
        Create();
        panel.SetActive(true);
        ChosePointAnim();
    }

    private void OnEnable()
    {
        if (isTest)
        {
            RouletteStart();
        }
    }

    /// <summary>
    /// These predicates split allList into coin and character slots for the loot-box draw.
    /// </summary>
    private static Predicate<RandomInfo> coinFilter = new Predicate<RandomInfo>((RandomInfo el) =>
    {
        return el.type == PointType.Coin;
    });

    private static Predicate<RandomInfo> characterFilter = new Predicate<RandomInfo>((RandomInfo el) =>
    {
        return el.type == PointType.Character;
    });

    private void Create()
    {
        RandomInfo chosen;
        List<RandomInfo> allList = new List<RandomInfo>();
        List<RandomInfo> removeList = new List<RandomInfo>();
        int charprobability = 0;
        for (int i = 0; i < avatars.Length; i++)
        {
            // Only skins the player does not own yet can appear. Each one joins the weighted pool
            // and, as a tile, the strip.
            if (!Saver.SkinIsAvailable(avatars[i].num))
            {
                var el = new RandomInfo()
                {
                    type = PointType.Character,
                    num = avatars[i].num,
                    probability = avatars[i].probability
                };
                allList.Add(el);
                removeList.Add(el);
                charprobability += el.probability;
            }
        }

        int forcedCount = 0;
        // In a loot box where every missing skin has weight 0, those weights are forced to 1000 so
        // a character can still be drawn.
        if (charprobability == 0 && lootBox)
        {
            for (int i = 0; i < allList.Count; i++)
            {
                var el = allList[i];
                el.probability = 1000;
                allList[i] = el;
                forcedCount++;
            }
        }

        int missingCount = allList.Count;
        // Example: 10 avatars with 4 owned and 5 coins gives 10 + 5 - 4/2 = 13 tiles.
        length = avatars.Length + coins.Length - (avatars.Length - allList.Count) / 2;
        // Every coin reward is a candidate in the pool, after the avatars.
        for (int i = 0; i < coins.Length; i++)
        {
            var el = new RandomInfo()
            {
                type = PointType.Coin,
                num = coins[i].reward,
                probability = coins[i].probability,
                prefab = coins[i].prefab
            };
            allList.Add(el);
        }

        // Pads the strip with coin tiles, cycling through coins, until it holds length entries. In
        // the example, 13 - 6 missing skins = 7 coin tiles: coins 0 to 4, then 0 and 1.
        for (int i = 0, len = length - removeList.Count; i < len; i++)
        {
            var el = new RandomInfo()
            {
                type = PointType.Coin,
                num = coins[i % coins.Length].reward,
                probability = coins[i % coins.Length].probability,
                prefab = coins[i % coins.Length].prefab
            };
            removeList.Add(el);
        }

        var len2 = removeList.Count;
        float step = 0;
        List<RandomInfo> mixLists = new List<RandomInfo>();
        // Drawing without replacement shuffles the strip order.
        for (int i = 0; i < len2; i++)
        {
            var ind = UnityEngine.Random.Range(0, removeList.Count);
            mixLists.Add(removeList[ind]);
            removeList.RemoveAt(ind);
        }

        if (lootBox)
        {
            var roll = 0f;
            if (forcedCount > 0)
            {
                // The upper bound 1040 makes coins (roll ≤ 40) about 4% likely when weights were
                // forced, versus 40% otherwise.
                roll = UnityEngine.Random.Range(0, 100f + 60 + 880f);
            }
            else
            {
                roll = UnityEngine.Random.Range(0, 100f);
            }

            // Picks coins on a roll of 40 or less, or whenever no skin is missing; otherwise it
            // picks a weighted character. For example, an unforced roll of 55.2 with 3 missing
            // skins picks a character.
            if (roll <= 40f || missingCount == 0)
            {
                chosen = WeightedRandomization.Choose(
                    allList.FindAll(coinFilter));
            }
            else
            {
                chosen = WeightedRandomization.Choose(
                    allList.FindAll(characterFilter));
            }
        }
        else
        {
            // A plain chest draws from coins and missing skins together, by weight.
            chosen = WeightedRandomization.Choose(allList);
        }

        // The first tile matching the chosen type and num is swapped with index length - 5, which
        // leaves four tiles after the winning tile.
        var ind2 = mixLists.FindIndex(el => el.num == chosen.num && el.type == chosen.type);
        mixLists[ind2] = mixLists[length - 5];
        mixLists[length - 5] = chosen;
        currentReward = chosen;
        // Coin tiles put the coin prefab on a red back. Character tiles replace the back's sprite
        // with that avatar from the avatarSelect bundle. Tile i sits at x = i * distance.
        for (int i = 0; i < len2; i++)
        {
            var el1 = mixLists[i];
            if (el1.type == PointType.Coin)
            {
                GameObject back = Instantiate(redBack, parent);
                Instantiate(el1.prefab, back.transform);
                back.GetComponent<RectTransform>().anchoredPosition = new Vector2(step, 0);
                step += distance;
            }
            else
            {
                GameObject back = Instantiate(redBack, parent);
                Image im = back.GetComponent<Image>();
                im.sprite = AssetBundles_Manager.instance.avatarSelect.LoadAsset<Sprite>("Assets/InBundles/avatarSelect/avatar" + el1.num.ToString()+".png");
                im.SetNativeSize();
                back.GetComponent<RectTransform>().anchoredPosition = new Vector2(step, 0);
                step += distance;
            }
        }
    }

    private void ChosePointAnim()
    {
        button.SetActive(false);
        if (buttonX2 != null)
        {
            buttonX2.SetActive(false);
        }
        // Moving the parent to -pointId * distance brings tile length - 5 to x = 0. Example:
        // length 13 and distance 300 give pointId 8 and an end x of -2400.
        var pointId = length - 5;
        Vector2 endPos = new Vector2(-pointId * distance, 0);
        Sequence seq = DOTween.Sequence();
        // The sequence waits startDelay, eases the strip over time seconds, shows the counter,
        // scramble-types the result over 0.5 s, then enables the buttons.
        seq.AppendInterval(startDelay);
        seq.Append(parent.DOAnchorPos(endPos, time).SetEase(Ease.InOutQuad));
        seq.AppendCallback(() => { counter.gameObject.SetActive(true); });
        if (currentReward.type == PointType.Coin)
        {
            seq.Append(counter.DOText(currentReward.num.ToString(), .5f, scrambleMode: ScrambleMode.Numerals));
            // The x2 button appears only for coin wins from a plain chest while ads are enabled.
            if (!lootBox && buttonX2!=null && Saver.isAdsEnabled)
            {
                seq.AppendCallback(() => { buttonX2.SetActive(true); });
            }
        }
        else
        {
            // Character names come from the localization term Characters/char{num}.
            string term = LocalizationManager.GetTermTranslation("Characters/char" + currentReward.num.ToString());
            seq.Append(counter.DOText(term, .5f, scrambleMode: ScrambleMode.All));
        }

        seq.AppendCallback(() => { button.SetActive(true); });
    }

    /// <summary>
    /// Scroll position of the last tick; reset to zero with the strip each spin.
    /// </summary>
    Vector2 lastStep;

    private void Update()
    {
        // Advances at most one 250-unit step per frame, so a fast scroll plays its remaining ticks
        // over the following frames.
        if (parent.anchoredPosition.x < lastStep.x - 250)
        {
            AudioPlayer.Instance.PlayPlayerSelection();
            lastStep = new Vector2(lastStep.x - 250, lastStep.y);
        }
    }
}
