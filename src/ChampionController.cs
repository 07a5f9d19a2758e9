/*
 * Shows a championship ladder. StartChampion reads the chosen set and kill count from Saver.
 * Create then places one point per opponent, stacked upward under parent. StartAnim scrolls the
 * ladder with a DOTween sequence to the current opponent, writes that fight into Saver and loads
 * the SideChoice scene. Opponent entries equal to the player's skin or -1 are replaced by a random
 * skin drawn from a generator seeded with the player's skin, so the replacement depends only on
 * that skin and the set's contents. Update plays a selection sound each time the ladder scrolls
 * more than 750 units past the last sound point.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChampionController : MonoBehaviour
{
	#region Singleton
    public static ChampionController instance { get; private set; }
	#endregion

    /// <summary>
    /// Easing used for the ladder scroll in StartAnim.
    /// </summary>
    [SerializeField]
    private Ease curve;

    public ChampionSets[] championSets;
    [SerializeField]
    private RectTransform parent = null;
	[SerializeField]
	private GameObject poinPrefab=null;
	[SerializeField]
	private Text currentName=null;
	[SerializeField]
	private Image currentImage=null;
    [SerializeField]
    private GameObject panel=null;
    
    /// <summary>
	/// Время задержки перед анимацией
	/// </summary>
	[SerializeField]
	private float startDelay = 2f;
	/// <summary>
	/// Время на одну единицу расстояния
	/// </summary>
	[SerializeField]
	private float timePerOnePoint = 2f;
    /// <summary>
	/// Время на одну точку если анимация 
	/// </summary>
	[SerializeField]
	private float timePerPoint = 0.33f;

	public int length {get; private set;}

	private int currentSet = 0;
	/// <summary>
	/// Opponents already beaten. Points 1 to countKill get a red cross, and index countKill is the
	/// next fight.
	/// </summary>
	private int countKill = 0;
    /// <summary>
    /// Replacement skin picked in Create, stored in Saver.EnemySkinNum when the next entry equals
    /// the player's skin.
    /// </summary>
    private int randomEnemySkin;
    private int currentSkin;
	private GameObject currentFightLabel;

    public float spacing;

    private Vector2 lastStep;
	private void Awake()
	{
		instance = this;

        currentSkin = Saver.championSkinNum;
        // -1 means unset (ChampionCupSelector.BackButton writes it), so skin 1 is used instead.
        if (currentSkin == -1)
        {
            Debug.LogError("currentSkin was not setup");
            currentSkin = 1;
        }
	}

    /// <summary>
    /// Draws from 1 to 50, since Random.Range's integer max is exclusive. It retries by recursion
    /// until the skin is neither the player's nor already in the current set.
    /// </summary>
    public int ChooseRandomSkin(int playerSkin)
    {
        int skin = Random.Range(1, 51);
        if (skin == playerSkin || ContainsSkin(skin))
        {
            skin = ChooseRandomSkin(playerSkin);
        }
        return skin;
    }

    public bool ContainsSkin(int skin)
    {
        for (int i = 0; i < championSets[currentSet].set.Length; i++)
        {
            if (skin == championSets[currentSet].set[i]) return true;
        }
        return false;
    }

    private void Create()
	{
        for (int i = 0; i < length; i++)
		{
			var point = Instantiate(poinPrefab,parent);
			var prt = point.GetComponent<RectTransform>();
			// Point i sits i * (height + spacing) above point 0, so index 0 is at the bottom.
			prt.anchoredPosition = new Vector2(0,i*(prt.rect.height+spacing));
            int skin = championSets[currentSet].set[i];
            if (skin == currentSkin || skin == -1)
            {
                // The global Random state is saved and restored around the seeded draw, so seeding
                // with currentSkin leaves other random sequences unchanged.
                Random.State savedState = Random.state;
                Random.InitState(currentSkin);
                skin = ChooseRandomSkin(currentSkin);
                Random.state = savedState;
                randomEnemySkin = skin;
            }
            // The chosen skin is written back into the set array, so later ContainsSkin checks
            // count it.
            championSets[currentSet].set[i] = skin;
            string name = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + skin);
			var cpg = point.GetComponent<ChampionPointGenerator>();
            

            cpg.createItem(i + 1, name, skin);

			// Example: with countKill 2, points i = 0 and 1 get the cross and i = 2 holds the
			// fight label.
			if (i+1<=countKill) {
				cpg.redX.SetActive(true);
			}
			if (i==countKill) {
				currentFightLabel = cpg.fightLabel;
			}
		}
		currentName.text = I2.Loc.LocalizationManager.GetTermTranslation("Characters/char" + currentSkin);
        currentImage.sprite = AssetBundles_Manager.instance.avatarSmall.LoadAsset<Sprite>("Assets/InBundles/avatars/avatar" + currentSkin + ".png");
	}

	private void StartAnim()
	{
		RectTransform prt = poinPrefab.GetComponent<RectTransform>();
		float height = prt.rect.height+spacing;
		if (countKill==0) {
			// At the start of a championship, parent is shifted down by length - 1 steps and then
			// scrolls all the way to 0 over (length - 1) * timePerPoint. Later, it starts one step
			// above the target and moves one step in timePerOnePoint.
			parent.anchoredPosition = new Vector2(0,-height*(length-1));
		} else {
			parent.anchoredPosition = new Vector2(0,-height*(countKill-1));
		}

        lastStep = parent.anchoredPosition;

		var seq = DOTween.Sequence();
		seq.AppendInterval(startDelay);
		if (countKill<=length-1) {seq.Append(parent.DOAnchorPosY(-(countKill)*height,countKill==0 ? (length-1f)*timePerPoint : timePerOnePoint).SetEase(curve));}
		seq.AppendInterval(startDelay);
		seq.AppendCallback(()=>{
            if (countKill > championSets[currentSet].set.Length - 1)
            {
                Debug.LogError("Champion ToBattle error");
            }
            if (championSets[currentSet].set[countKill] == currentSkin)
            {
                Saver.EnemySkinNum = randomEnemySkin;
            }
            else
            {
                Saver.EnemySkinNum = championSets[currentSet].set[countKill];
            }
            // The fight settings are written to Saver before the scene change, which comes 0.5 s
            // later.
            Saver.isRandomEnemy = false;

            //Запускает бои

            Saver.isChampionship = true;
            Saver.winFailStatus = WinFailStatus.Nothing;
            
		});
		seq.AppendInterval(0.5f);
		seq.AppendCallback(()=>{SceneManager.LoadScene("SideChoice");});
	}

	void Update()
	{
        // Example: scrolling from y 0 toward -800 plays one sound once y passes -750, and that y
        // becomes the new reference.
        if (Mathf.Abs(parent.anchoredPosition.y - lastStep.y) > 750f)
        {
            AudioPlayer.Instance.PlayPlayerSelection();
            lastStep = new Vector2(lastStep.x, parent.anchoredPosition.y);
        }
	}

    public void StartChampion()
    {
        currentSet = Saver.championSetNum;
		length = championSets[currentSet].set.Length;
		Saver.championSetLeght = length;
		countKill = Saver.championCountKill;

		Create();
        panel.SetActive(true);
		StartAnim();
    }

	public int getCurrentSetLength()
	{
		// Returns -1 when no set is chosen; otherwise returns that set's entry count.
		if (Saver.championSetNum!=-1) {
			return championSets[Saver.championSetNum].set.Length;
		} else {
			return -1;
		}
	}
}
