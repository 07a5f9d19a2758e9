/*
 * Holds one avatar tile's skin number, animator and image references, with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectorAvatar : MonoBehaviour
{
    public int skinNo;
    public Animator thisAnim;
    public Image PurchasedImage;
    public Image BackPlate;
    public Image SkinImage;
    public Image Player1, Player2;
    public Image NewSign;
}
