/*
 * Locks or unlocks a menu button by win count. UpdateUI compares Saver.WinsCount with
 * WinsToUnlock: with enough wins it enables the button and hides the lock overlay; otherwise it
 * disables the button and shows the wins still needed.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
public class UnlockModeForWins : MonoBehaviour
{
    public float WinsToUnlock;
    public Text UnlockCondition;
    public GameObject Locker;
    public Button InteractableButton;

    void Start()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        InteractableButton = GetComponent<Button>();
        // Rebuilt from the hierarchy on each call, overriding inspector values: the overlay must
        // be the second child, and its first child the Text.
        Locker = transform.GetChild(1).gameObject;
        UnlockCondition = Locker.transform.GetChild(0).GetComponent<Text>();

        if (Saver.WinsCount >= WinsToUnlock)
        {
            InteractableButton.interactable = true;

            Locker.SetActive(false);
        }
        else
        {
            InteractableButton.interactable = false;
            Locker.SetActive(true);
            var text = LocalizationManager.GetTermTranslation("MenuTexts/win_condition");
            // # becomes the remaining count; WinsToUnlock 10 with 3 wins shows 7.
            text = text.Replace("#", (WinsToUnlock - Saver.WinsCount).ToString());
            UnlockCondition.text = text;
        }
    }
}
