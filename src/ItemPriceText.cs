/*
 * Fills this Text with the store price of prodictID from the Purchase singleton, in Start and
 * again on each enable, so the label refreshes whenever it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPriceText : MonoBehaviour
{

    public string prodictID;
    private Text thisText;

    private void Awake()
    {
        thisText = GetComponent<Text>();
    }
    // Start is called before the first frame update
    private void Start()
    {
        // Without a Purchase instance the text keeps whatever it already shows.
        if (Purchase.instance != null)
        {
            thisText.text = Purchase.instance.GetProductPrice(prodictID);
        }
    }

    void OnEnable()
    {
        if (Purchase.instance != null)
        {
            thisText.text = Purchase.instance.GetProductPrice(prodictID);
        }
    }

}
