/*
 * Runs a horizontal scrolling carousel of character avatars. It builds one avatar per character in
 * sort order, eases the scroll content toward the avatar nearest CenterPoint, and reacts when that
 * avatar changes by updating the name and description, the buttons, the menu boxer's skin and the
 * saved selected skin. Which buttons show depends on whether the skin is owned, on the fight mode
 * and, in Friend mode, on how far hotseat player picking has gone. Buying or unlocking a skin
 * rebuilds the carousel. Update does nothing until BuildAvatars has set FirstAvatar and
 * LastAvatar.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Firebase.Analytics;
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public CharactersData charData;
    public GameObject AvatarPrefab;
    public Transform CenterPoint;
    /// <summary>
    /// Shift subtracted when placing content, so sort position n sits at x = -step * n - Offset.
    /// </summary>
    public float Offset;
    /// <summary>
    /// Compared with the squared scroll velocity; below it, and when no drag is active, Update
    /// eases the content toward the selected avatar.
    /// </summary>
    public float MinVelocitySquared;
    public GameObject PVPStatsPanel;
    public Text PVPWinsCount, PVPLosesCount;

    public Text CharName, CharDescription, CreditsPriceText, RealPriceText;

    public Transform ButtonsPanel;
    /// <summary>
    /// SetButtons uses these by position: 0 for owned skins, 10 and 11 for picking the left and
    /// right hotseat players, and 1 to 9 and 12 for the unlock methods.
    /// </summary>
    public List<GameObject> Buttons;
    public GameObject Arrow_L, Arrow_R;

    public GameObject CharSelectMenuPanel;
    public List<Animator> childAnimators;

    /// <summary>
    /// SetBackDrop reads four entries: owned, real money or UnlockTip3, credits and real, and every
    /// other unlock method.
    /// </summary>
    public List<Sprite> BackDrops;

    private ScrollRect thisScroll;
    private Transform content;
    private RectTransform contentRect;
    /// <summary>
    /// Sort position, and so child index in content, of the avatar treated as selected.
    /// </summary>
    public int closestAvatarInt;
    /// <summary>
    /// False until the first Update after a rebuild has placed the content at the saved skin.
    /// </summary>
    private bool IsStartPosition;
    private bool LeftPlayerSelected, RightPlayerSelected;  
    private bool isDragging, IsAnimating;
    /// <summary>
    /// Previous value of closestAvatarInt; when the two differ, Update runs its selection-change
    /// work.
    /// </summary>
    private int lastIndex;
    private SelectorAvatar currentAvatarScript;
    /// <summary>
    /// World-space distance between neighbouring avatars, derived from the first and last avatar
    /// positions.
    /// </summary>
    private float step;
    private Transform FirstAvatar, LastAvatar;

    public static CharacterSelection instance;

    private void Awake()
    {
        // Each Awake overwrites the static instance, so the copy that woke most recently is the
        // one reached through it.
        instance = this;
        thisScroll = GetComponent<ScrollRect>();
        content = thisScroll.content;
        LeftPlayerSelected = false;
        RightPlayerSelected = false;
        UpdateName(Saver.baseSkinNum);
    }

    public void RebuildCharSelection()
    {
        IsStartPosition = false;
        BuildAvatars();
        InitSkin();
    }

    public void InitSkin()
    {
        // Always starts from the saved base skin; id_char is zero-based, hence baseSkinNum - 1.
        closestAvatarInt = Saver.GetSortingPositionForChar(Saver.baseSkinNum);
        if (MainMenu_manager.instance != null) MainMenu_manager.instance.id_char = Saver.baseSkinNum - 1;
        currentAvatarScript = content.GetChild(closestAvatarInt).GetComponent<SelectorAvatar>();
        contentRect = content.GetComponent<RectTransform>();
        // Only the vertical anchor is reset here; horizontal placement happens in the first Update
        // pass.
        contentRect.anchoredPosition = new Vector2(contentRect.anchoredPosition.x, 0);
        currentAvatarScript.thisAnim.SetTrigger("ScaleUp");
    }

    private void OnEnable()
    {
        LeftPlayerSelected = false;
        RightPlayerSelected = false;
        // Clears the Player1 and Player2 marks left by earlier hotseat picks; on the first enable
        // there are no children yet, so this is skipped.
        if (content != null && content.childCount > 0) UnmarkHotseatPlayers();
        RebuildCharSelection();
        if (MainMenu_manager.instance != null && MainMenu_manager.instance.currentMode == MainMenu_manager.FightMode.Online)
        {
            PVPStatsPanel.SetActive(true);
            PVPWinsCount.text = Saver.PVPWins.ToString();
            PVPLosesCount.text = Saver.PVPLoses.ToString();
        }
        else PVPStatsPanel.SetActive(false);
    }

    public void AvatarClicked(int siblingIndex)
    {
        // Steps one position toward the clicked avatar rather than jumping to it, e.g. selected 3
        // and clicked 6 gives 4; for 0.4 s IsAnimating stops Update from recomputing the position
        // from the scroll offset, so the content can ease there.
        if (siblingIndex == closestAvatarInt) return;
        IsAnimating = true;
        if (siblingIndex > closestAvatarInt) closestAvatarInt++;
        else closestAvatarInt--;
        Invoke("AnimatingOff", 0.4f);
    }

    private void AnimatingOff()
    {
        IsAnimating = false;
    }

    private void Update()
    {
        // Nothing has been built until BuildAvatars assigns LastAvatar.
        if (LastAvatar == null) return;
        if (!IsStartPosition)
        {
            IsStartPosition = true;
            int targetClosestAvatar = closestAvatarInt;
            // If the saved skin is not owned, another skin is chosen instead; the loop does not
            // stop early, so it ends on the owned skin with the highest sort position, or skin 1
            // if none is owned.
            if(!Saver.SkinIsAvailable(Saver.GetSkinInSortPosition(closestAvatarInt)))
            {
                int newSkin = 1;
                for (int i = 0; i < Saver.charsCount; i++)
                {
                    if (Saver.SkinIsAvailable(Saver.GetSkinInSortPosition(i)))
                    {
                        newSkin = Saver.GetSkinInSortPosition(i);
                    }
                }
                targetClosestAvatar = Saver.GetSortingPositionForChar(newSkin);

                // Keeping the old position in lastIndex makes the change block below run for the
                // fallback skin, which updates the name, buttons and saved skin.
                lastIndex = closestAvatarInt;
                closestAvatarInt = targetClosestAvatar;
            }
            // Example: first avatar at x 0, last at x 900 and 10 characters gives step 100, so
            // sort position 3 places content at -300 - Offset.
            step = (LastAvatar.position.x - FirstAvatar.position.x) / (Saver.charsCount - 1);          
            content.position = new Vector3(-step * targetClosestAvatar - Offset, content.position.y, content.position.z);
            SetButtons(currentAvatarScript.skinNo);
        }

        if (!IsAnimating)
        {
            step = (LastAvatar.position.x - FirstAvatar.position.x) / (Saver.charsCount - 1);
            // Nearest avatar is the number of steps from the first avatar to CenterPoint, rounded
            // and clamped to valid positions; e.g. a distance of 260 with step 100 gives 3.
            closestAvatarInt = Mathf.Clamp(Mathf.RoundToInt((CenterPoint.position.x - FirstAvatar.position.x) / step), 0, Saver.charsCount - 1);
        }

        // Runs only when the nearest avatar changes. It swaps the scale animations, refreshes the
        // texts and buttons, shows the skin on the menu boxer, and stores it as the championship
        // or base skin depending on the mode.
        if (closestAvatarInt != lastIndex)
        {
            currentAvatarScript.thisAnim.SetTrigger("ScaleDown");
            currentAvatarScript = content.GetChild(closestAvatarInt).GetComponent<SelectorAvatar>();
            int currentSkin = currentAvatarScript.skinNo;
            UpdateName(currentSkin);
            SetButtons(currentSkin);       
            currentAvatarScript.thisAnim.SetTrigger("ScaleUp");
            MenuBoxerSkin.instance.SetSkin(currentSkin);
            AudioPlayer.Instance.PlayPlayerSelection();
            if (Saver.isChampionship) Saver.championSkinNum = currentAvatarScript.skinNo;
            else Saver.baseSkinNum = currentAvatarScript.skinNo;
            MainMenu_manager.instance.id_char = currentSkin-1;
            lastIndex = closestAvatarInt;
        }

        // The left arrow needs two avatars to its left and the right arrow two to its right; with
        // 10 characters the right arrow shows for positions 0 to 7.
        Arrow_L.SetActive(closestAvatarInt > 1);
        Arrow_R.SetActive(closestAvatarInt < Saver.charsCount-2);

        // Once the scroll has nearly stopped and no drag is active, the content moves 20% of the
        // remaining distance each frame toward the selected slot.
        if (thisScroll.velocity.sqrMagnitude < MinVelocitySquared && !isDragging)
        {
            var newPos = new Vector3(-step * closestAvatarInt - Offset, content.position.y, content.position.z);
            content.position = Vector3.Lerp(content.position, newPos, 0.2f);
        }
    }

    /// <summary>
    /// Every button is switched on or off on each call, so no earlier state stays visible; owned
    /// skins get the normal button and locked skins get buttons by unlock method.
    /// </summary>
    private void SetButtons(int skinNo)
    {
        if (Saver.SkinIsAvailable(skinNo))
        {
            // In Friend mode, owned skins walk through hotseat picking: first the left-player
            // button (10), then the right-player button (11), which is hidden on the left player's
            // own skin, and after both picks the normal button (0).
            if (MainMenu_manager.instance.currentMode == MainMenu_manager.FightMode.Friend)
            {
                if (!LeftPlayerSelected)
                {
                    for (int i = 0; i < Buttons.Count; i++)
                    {
                        Buttons[i].SetActive(i == 10);
                    }
                }
                else if(!RightPlayerSelected)
                {
                        if(skinNo != Saver.LeftPlayerSkin)
                        {
                            for (int i = 0; i < Buttons.Count; i++)
                            {
                                Buttons[i].SetActive(i == 11);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Buttons.Count; i++)
                            {
                                Buttons[i].SetActive(false);
                            }
                        }
                }
                else
                {
                    for (int i = 0; i < Buttons.Count; i++)
                    {
                        Buttons[i].SetActive(i == 0);
                    }
                }
            }
            else
            {
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 0);
                }
            }
            return;         
                 
        }
        // allCharacters is indexed by skin number minus one, so skin numbers start at 1.
        switch (charData.allCharacters[skinNo - 1].UnlockMethod)
        {
            case BuySkinMethod.CreditsAndReal:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 1 || i == 2);
                }
                CreditsPriceText.text = charData.allCharacters[skinNo - 1].CreditPrice.ToString();
                // The price is read from the store product named hero plus the skin number, e.g.
                // hero7.
                RealPriceText.text = Purchase.instance.GetProductPrice("hero" + skinNo);
                break;
            case BuySkinMethod.Real:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 2);
                }
                RealPriceText.text = Purchase.instance.GetProductPrice("hero" + skinNo);
                break;
            case BuySkinMethod.Videos:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 3);
                }
                break;
            case BuySkinMethod.UnlockTip1:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 4);
                }
                break;
            case BuySkinMethod.UnlockTip2:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 5);
                }
                break;
            case BuySkinMethod.UnlockTip3:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 2 || i == 6);
                }
                RealPriceText.text = Purchase.instance.GetProductPrice("hero" + skinNo);
                break;
            case BuySkinMethod.UnlockTip4:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 7);
                }
                break;
            case BuySkinMethod.UnlockTip5:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 8);
                }
                break;
            case BuySkinMethod.UnlockTip6:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 9 || i == 2);
                }
                RealPriceText.text = Purchase.instance.GetProductPrice("hero" + skinNo);
                break;
            case BuySkinMethod.UnlockTip7:
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].SetActive(i == 12);
                }
                break;
        }
    }

    public void BuySkin()
    {
        if(AudioPlayer.Instance!= null) AudioPlayer.Instance.PlayButtons();
        FirebaseAnalytics.LogEvent("Начал_покупать_Персонажа", "Номер_скина", currentAvatarScript.skinNo);
        // Only starts the purchase; ownership is not changed here.
        Purchase.instance.BuyHero(currentAvatarScript.skinNo);
    }

    public void AfterBuy()
    {
        RebuildCharSelection();
    }

    public void ShowNewSign(int skinNo)
    {
        // Looks up the avatar using the skin's sort position as its child index.
        var avatar = content.GetChild(Saver.GetSortingPositionForChar(skinNo)).GetComponent<SelectorAvatar>();
        avatar.NewSign.gameObject.SetActive(Saver.BoxerIsNew(skinNo));
    }

    public void UnlockSkin()
    {
        if(AudioPlayer.Instance!= null) AudioPlayer.Instance.PlayButtons();
        // Only the credits method charges here, and it returns without unlocking when money is
        // short; every other method unlocks at no cost at this point.
        if (charData.allCharacters[currentAvatarScript.skinNo - 1].UnlockMethod == BuySkinMethod.CreditsAndReal)
        {
            if (Saver.money < charData.allCharacters[currentAvatarScript.skinNo - 1].CreditPrice) return;
            Saver.money -= charData.allCharacters[currentAvatarScript.skinNo - 1].CreditPrice;
        }
        FirebaseAnalytics.LogEvent("Открыл_персонажа_за_золото");
        Saver.MakeAvailable(currentAvatarScript.skinNo,true);
        AudioPlayer.Instance.PlayApplause();
        // Rebuilding resets IsStartPosition, so the next Update places the content again and
        // refreshes the buttons.
        RebuildCharSelection();
    }

    public void SwitchAvatars(int from, int skinToSwitch)
    {
        if(content == null) return;
        var script = content.GetChild(from).GetComponent<SelectorAvatar>();
        // Moves the avatar at child index from into slot unlockedSkinsCount - 1, then refreshes
        // its owned mark, the buttons, the name and the backdrop for its skin.
        script.transform.SetSiblingIndex(Saver.unlockedSkinsCount - 1);

        // lastIndex follows the moved avatar's new slot, and Update compares this value with
        // closestAvatarInt.
        lastIndex = Saver.unlockedSkinsCount - 1;
        script.PurchasedImage.gameObject.SetActive(Saver.SkinIsAvailable(script.skinNo));
        SetButtons(script.skinNo);
        UpdateName(script.skinNo);
        SetBackDrop(script);

        script.thisAnim.SetTrigger("ScaleDown");
    }

    public void UpdateName(int skinNo)
    {
        // Term keys are built from the skin number; skin 4 reads Characters/char4 and
        // Characters/chardescr4.
        CharName.text = LocalizationManager.GetTermTranslation("Characters/char" + skinNo);
        CharDescription.text = LocalizationManager.GetTermTranslation("Characters/chardescr" + skinNo);
    }

    private void BuildAvatars()
    {
        // Avatars are created only once; later calls only read the first and last children again,
        // whose positions Update uses for step.
        if (LastAvatar != null)
        {
            FirstAvatar = content.GetChild(0);
            LastAvatar = content.GetChild(Saver.charsCount - 1);
            return;
        }
        for (int i = 0; i < Saver.charsCount; i++)
        {
            // Children are created in sort order, so at creation the child index equals the sort
            // position.
            var newAvatar = Instantiate(AvatarPrefab, thisScroll.content);
            var script = newAvatar.GetComponent<SelectorAvatar>();
            script.skinNo = Saver.GetSkinInSortPosition(i);
            script.SkinImage.sprite = AssetBundles_Manager.instance.avatarSelect.LoadAsset<Sprite>("Assets/InBundles/avatarSelect/avatar" + script.skinNo+".png");
            script.PurchasedImage.gameObject.SetActive(Saver.SkinIsAvailable(script.skinNo));
            // The new sign shows only for skins that are both new and owned.
            script.NewSign.gameObject.SetActive(Saver.BoxerIsNew(script.skinNo) && Saver.SkinIsAvailable(script.skinNo));
            SetBackDrop(script);

            if (i == 0)
            {
                FirstAvatar = newAvatar.transform;
            }
            if (i == Saver.charsCount-1)
            {
                LastAvatar = newAvatar.transform;
            }
        }
    }

    private void SetBackDrop(SelectorAvatar thisScript)
    {
        Image image = thisScript.BackPlate;
        int thisSkin = thisScript.skinNo;
        // Ownership is checked before the unlock method; UnlockTip3 shares the real-money
        // backdrop.
        if (Saver.SkinIsAvailable(thisSkin))
        {
            image.sprite = BackDrops[0];
        }
        else if (charData.allCharacters[thisSkin - 1].UnlockMethod == BuySkinMethod.UnlockTip3 || charData.allCharacters[thisSkin - 1].UnlockMethod == BuySkinMethod.Real)
        {
            image.sprite = BackDrops[1];
        }
        else if (charData.allCharacters[thisSkin - 1].UnlockMethod == BuySkinMethod.CreditsAndReal)
        {
            image.sprite = BackDrops[2];
        }
        else
        {
            image.sprite = BackDrops[3];
        }
    }

    public void SelectFirstPlayer()
    {
        LeftPlayerSelected = true;
        // The skin is read from the sort position, not from currentAvatarScript; SetButtons then
        // moves on to the right-player button.
        Saver.LeftPlayerSkin = Saver.GetSkinInSortPosition(closestAvatarInt);
        currentAvatarScript.Player1.gameObject.SetActive(true);
        SetButtons(Saver.GetSkinInSortPosition(closestAvatarInt));
    }
    public void SelectSecondPlayer()
    {
        // With both flags set, SetButtons shows only the normal button from now on.
        RightPlayerSelected = true;
        Saver.RightPlayerSkin = Saver.GetSkinInSortPosition(closestAvatarInt);
        currentAvatarScript.Player2.gameObject.SetActive(true);
        SetButtons(Saver.GetSkinInSortPosition(closestAvatarInt)); 
    }

    private void UnmarkHotseatPlayers()
    {
        // The saved LeftPlayerSkin and RightPlayerSkin identify which avatars carry the marks.
        content.GetChild(Saver.GetSortingPositionForChar(Saver.LeftPlayerSkin)).GetComponent<SelectorAvatar>().Player1.gameObject.SetActive(false);
        content.GetChild(Saver.GetSortingPositionForChar(Saver.RightPlayerSkin)).GetComponent<SelectorAvatar>().Player2.gameObject.SetActive(false);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // While true, Update leaves movement to the ScrollRect and does not ease the content
        // toward a slot.
        isDragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;
    }
}
