/*
 * Runs the cup selection screen before a championship. The cups sit side by side in parent, and
 * ToLeft and ToRight slide parent by one cup spacing and refresh the name, description, price and
 * prize shown. StartChampion takes the cup's price from Saver.money when there is one, records the
 * set in Saver and closes two hand images. After handAnimTime it passes control to
 * ChampionController.StartChampion. When Awake finds championCountKill non-zero, it hides the cups
 * and resumes the saved set at once. BackButton clears the champion skin and returns to MainMenu
 * behind a curtain.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/// <summary>
/// Reward for one cup, indexed by currentCup like prices. MoneySpriteIndex picks which MoneyImageGO
/// entry is shown.
/// </summary>
[Serializable]
public class ChampPrize
{
	public int money;
	public bool hasHero;
	public int HeroSkin;
    public int MoneySpriteIndex;
}

public class ChampionCupSelector : MonoBehaviour {
	[SerializeField]
    private float animTime = 1f;
    [SerializeField]
    private float handAnimTime = .3f;

	/// <summary>
	/// Entry cost per cup. 0 means the cup is free and buttleFreeText is shown.
	/// </summary>
	[SerializeField]
	private int[] prices;

	[SerializeField]
    private RectTransform parent = null;
    [SerializeField]
    private Text cupName=null;
    [SerializeField]
    private Text cupText = null;
    [SerializeField]
    private RectTransform[] cups = null;
    [SerializeField]
    private GameObject leftButton = null;
    [SerializeField]
    private GameObject rightButton = null;


    [SerializeField]
    private RectTransform leftHand = null;
    [SerializeField]
    private RectTransform rightHand = null;
    [SerializeField]
    private GameObject panel = null;
    [SerializeField]
    private Text buttleFreeText = null;
    [SerializeField]
    private Text buttleBuyText = null;
    [SerializeField]
    private GameObject buttleButton = null;

	[SerializeField]
	private GameObject prevMessage = null;
	
	public List<ChampPrize> prizes;
	public GameObject PrizeHero;
	public Text PrizeMoney;
	public Text CharName;
	public Image HeroImage;
	public Image MoneyImage;

    public GameObject[] MoneyImageGO;

    public GameObject CupsPanel;

    private float distance;
    private int currentCup;
    /// <summary>
    /// Highest cup index the player may enter. Cups above it show prevMessage instead of the start
    /// button.
    /// </summary>
    private int availableCup;
	

    
    void Awake()
    {
        // distance must be set before SetStartPosition uses it. Example: a parent width of 900
        // spaces the cups 600 apart.
        distance =parent.rect.width/1.5f;
        

        SetStartPosition();

        availableCup = Saver.availableCup;

		// A non-zero kill count means a championship is underway, so the saved set is resumed
		// without showing the cups.
		if (Saver.championCountKill==0) {
			CupsPanel.SetActive(true);
		} else {
			CupsPanel.SetActive(false);
			currentCup = Saver.championSetNum;
			ChampionController.instance.StartChampion();
		}
        
    }
    void Start()
    {
        SetAllParam();
    }

    /// <summary>
    /// Ставит кубки в левое положкение
    /// </summary>
    #region StartPosition
    private void SetStartPosition()
    {
        // Cup 0 keeps its position, and cup i is placed distance * i to the right.
        for (int i = 1; i < cups.Length; i++)
        {
            cups[i].anchoredPosition = new Vector2(distance * i, cups[i].anchoredPosition.y);
        }
    }
    #endregion

    #region SetParams
    private void SetAllParam()
    {
        
        SetButtonActiveState();
        SetCupText();
        SetButtleText();
		SetupPrizes();
    }
	private void SetupPrizes() {
		if (prizes[currentCup].hasHero) {
            // The hero prize is shown only while that skin is not yet available to the player.
            if (!Saver.SkinIsAvailable(prizes[currentCup].HeroSkin)) {
				PrizeHero.SetActive(true);
				CharName.text=LocalizationManager.GetTermTranslation("Characters/char"+prizes[currentCup].HeroSkin);
                HeroImage.sprite = AssetBundles_Manager.instance.avatarSelect.LoadAsset<Sprite>("Assets/InBundles/avatarSelect/avatar" + prizes[currentCup].HeroSkin + ".png");
            } else {
				PrizeHero.SetActive(false);
			}
		} else {
			PrizeHero.SetActive(false);
		}
		// MoneySpriteIndex matches at most one index, so at most one coin image stays active.
		PrizeMoney.text=prizes[currentCup].money+LocalizationManager.GetTermTranslation("MenuTexts/coins");
        for (int i = 0; i < MoneyImageGO.Length; i++)
        {
            MoneyImageGO[i].SetActive(prizes[currentCup].MoneySpriteIndex == i);
        }
	}
    private void SetButtonActiveState()
    {
        buttleButton.SetActive(availableCup >= currentCup);
        prevMessage.SetActive(availableCup < currentCup);
        leftButton.SetActive(currentCup>0);
        rightButton.SetActive(currentCup<cups.Length-1);
    }
    private void SetCupText()
    {
        cupName.text = LocalizationManager.GetTermTranslation("MenuTexts/champ_name" + (currentCup+1));
        cupText.text = LocalizationManager.GetTermTranslation("MenuTexts/champ_descr" + (currentCup+1));
    }
    private void SetButtleText()
    {
        if (prices[currentCup] != 0)
        {
            buttleFreeText.gameObject.SetActive(false);
            buttleBuyText.gameObject.SetActive(true);
            buttleBuyText.text = prices[currentCup].ToString();
        }
        else
        {
            buttleFreeText.gameObject.SetActive(true);
            buttleBuyText.gameObject.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// Анимация
    /// </summary>
    #region Anim
    private void MoveAnim(float endValue)
    {
        parent.DOAnchorPosX(endValue, animTime).SetEase(Ease.InOutQuad);
    }
    #endregion

    /// <summary>
    /// Кнопки, запуск
    /// </summary>
    #region Buttons
    public void ToLeft()
    {
        if (currentCup <= 0) return;
        currentCup--;
        // Moving to cup n slides parent to -distance * n, which brings cup n to where cup 0
        // started.
        MoveAnim(-distance * currentCup);
        SetAllParam();
    }
    public void ToRight()
    {
        if (currentCup >= 3) return;
        currentCup++;
        MoveAnim(-distance * currentCup);
        SetAllParam();
    }
    public void StartChampion()
    {
       
        int price = prices[currentCup];
        // Free cups skip the money check. A paid cup with too little money returns and changes
        // nothing.
        if (price != 0)
        {
            if (Saver.money >= price)
            {
                Saver.money -= price;
            }
            else
            {
                return;
            }
        }

        Saver.championSetNum = currentCup;
		Saver.championCountKill = 0;

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Начал_Турнир", "Номер_турнира", Saver.championSetNum);

        leftHand.DOAnchorPosX(0, handAnimTime);
        rightHand.DOAnchorPosX(0, handAnimTime);
		_StartChampion();

    }

    private void _StartChampion()
    {
        Sequence seq = DOTween.Sequence();
        // Waiting handAnimTime lets the hand tweens finish before the panel is hidden.
        seq.AppendInterval(handAnimTime);
        seq.AppendCallback(() =>
        {
            panel.SetActive(false);
            Saver.championSetNum = currentCup;
            ChampionController.instance.StartChampion();
        });
    }
    #endregion


    #region Backbutton
    public void BackButton()
    {
        // -1 marks the champion skin as unset; ChampionController.Awake logs an error for it and
        // falls back to skin 1.
        Saver.championSkinNum = -1;
        Sequence seq = DOTween.Sequence();
        seq.AppendCallback(delegate ()
        {
            BattleFade.instance.PlayCurtain();
        });
        // The 0.7 s interval lets the curtain play before MainMenu loads.
        seq.AppendInterval(0.7f);
        seq.AppendCallback(delegate
        {
            SceneManager.LoadScene("MainMenu");
        });
    }
    #endregion



}
