/*
 * Builds a DragonBones "fatality" armature under this object and attaches helm and body overlay
 * sprites to its head and body children. Callers can then reskin it by boxer number. Awake
 * publishes the static instance and builds the armature straight away, so SetSkin works on it
 * right after Awake. SetSkin loads one material per child renderer from the allBoxers bundle,
 * using the child's name in the asset path.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpBoxer : MonoBehaviour
{
    public DragonBones.UnityArmatureComponent thisAnimator;
    public GameObject HelmSprite, BodySprite;
    public Vector3 HelmOffset;

    /// <summary>
    /// Refers to the most recently awakened PopUpBoxer.
    /// </summary>
    public static PopUpBoxer instance;

    /// <summary>
    /// Filled in Init with one entry per direct child of the armature; SetSkin iterates it.
    /// </summary>
    List<MeshRenderer> childMeshRenderers = new List<MeshRenderer>();

    GameObject helmInstance, bodyInstance;

    void Awake()
    {
        instance = this;
        Init();
    }

    void Init()
    {
        // Clearing the shared factory before and after building keeps this menu data out of its
        // cache; the built armature itself is kept.
        DragonBones.UnityFactory.factory.Clear(false);

        DragonBones.UnityDragonBonesData dbData = Resources.Load<DragonBones.UnityDragonBonesData>("ForMenu/Poses_Data");
        // The atlas is attached to the data before LoadData so the armature is built with these
        // textures.
        dbData.textureAtlas = Resources.Load<DragonBonesAtlas>("ForMenu/atlasAsset").thisAtlases;

        // Armature scale 0.01 and texture scale 1; the localScale of 65 set below enlarges the
        // result under this parent.
        DragonBones.UnityFactory.factory.LoadData(dbData, false, 0.01f, 1f);
        thisAnimator = DragonBones.UnityFactory.factory.BuildArmatureComponent("fatality", string.Empty, string.Empty, string.Empty, null, false);
        // Mesh combining is turned off so each child keeps its own renderer, which SetSkin needs
        // to swap materials per part.
        thisAnimator.CloseCombineMeshs();
        thisAnimator.sortingOrder = 111;
        DragonBones.UnityFactory.factory.Clear(false);
        thisAnimator.transform.SetParent(transform);
        childMeshRenderers.Clear();
        foreach (Transform child in thisAnimator.transform)
        {
            childMeshRenderers.Add(child.GetComponent<MeshRenderer>());
            // The overlays are parented to the head and body children so they follow those parts
            // as the animation moves them.
            if (child.name == "head")
            {
                helmInstance = Instantiate(HelmSprite, child);
            }
            if (child.name == "body")
            {
                bodyInstance = Instantiate(BodySprite, child);
            }
        }
        thisAnimator.transform.localPosition = Vector3.zero;
        // Scales X and Y by 65 and leaves Z at 1.
        thisAnimator.transform.localScale = new Vector3(65, 65, 1);
        // A play count of 0 loops the idle pose.
        thisAnimator.animation.Play("idle", 0);
    }

    /// <summary>
    /// Each child renderer gets boxer{skinNo}/{childName}.mat; for example, skin 7 and child head
    /// load Assets/InBundles/boxer7/head.mat. AssetBundles_Manager.instance.allBoxers must be
    /// loaded before this is called.
    /// </summary>
    public void SetSkin(int skinNo)
    {
        foreach (MeshRenderer rend in childMeshRenderers)
        {
            rend.material = AssetBundles_Manager.instance.allBoxers.LoadAsset<Material>("Assets/InBundles/boxer"+ skinNo.ToString() + "/"+ rend.gameObject.name+".mat");
            if (rend.gameObject.name == "head")
            {
                // A skin with no helm.png clears the overlay, so the previous skin's helm does not
                // stay visible.
                if ( AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer"+ skinNo.ToString() + "/helm.png") != null)
                {
                    helmInstance.GetComponent<SpriteRenderer>().sprite = AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer" + skinNo.ToString() + "/helm.png");
                }
                else
                {
                    helmInstance.GetComponent<SpriteRenderer>().sprite = null;
                }
            }
            if (rend.gameObject.name == "body")
            {
                // The body_adds overlay follows the same rule as the helm: it is assigned if
                // present and cleared otherwise.
                if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer" + skinNo.ToString() + "/body_adds.png") != null)
                {
                    bodyInstance.GetComponent<SpriteRenderer>().sprite = AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer" + skinNo.ToString() + "/body_adds.png");
                }
                else
                {
                    bodyInstance.GetComponent<SpriteRenderer>().sprite = null;
                }
            }
        }
        // Restarts the looping idle animation after the materials are swapped.
        thisAnimator.animation.Play("idle", 0);
    }
}
