using UnityEngine;

/// <summary>
/// The chosen fighter standing in the main menu: a PopUpBoxer built as a child, moved between the
/// title-screen and results spots.
/// </summary>
public class MenuBoxerSkin : MonoBehaviour
{
    public GameObject HelmSprite, BodySprite;
    public Vector3 TitlePosition, ResultsPosition;
    public DragonBones.UnityArmatureComponent thisAnimator;

    public static MenuBoxerSkin instance;

    PopUpBoxer boxer;

    void Awake()
    {
        instance = this;
        // The child starts inactive so the sprites are set before PopUpBoxer's Awake builds it;
        // PopUpBoxer.instance is handed back, as it stands for the new-fighter pop-up.
        GameObject go = new GameObject("MenuBoxer");
        go.SetActive(false);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        boxer = go.AddComponent<PopUpBoxer>();
        boxer.HelmSprite = HelmSprite;
        boxer.BodySprite = BodySprite;
        PopUpBoxer popUp = PopUpBoxer.instance;
        go.SetActive(true);
        PopUpBoxer.instance = popUp;
        thisAnimator = boxer.thisAnimator;
        SetSkin(Saver.baseSkinNum);
    }

    public void SetSkin(int skinNo)
    {
        boxer.SetSkin(skinNo);
    }

    public void SetPosition(bool titleScreen)
    {
        transform.localPosition = titleScreen ? TitlePosition : ResultsPosition;
    }
}
