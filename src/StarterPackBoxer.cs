/*
 * Builds a dancing boxer for a starter-pack display from DragonBones data in Resources and dresses
 * it in a skin from the boxer asset bundle. Start calls Init, which constructs the armature under
 * this object, caches each child MeshRenderer, attaches a copy of HelmSprite to the head slot,
 * starts the danceNumber animation and applies skinNum through SetSkin. Update plays a random
 * dance, 1 to 3, each time the current one finishes. SetSkin depends on the renderer list and
 * helmet created by Init, and on AssetBundles_Manager.instance.allBoxers being loaded.
 */
using UnityEngine;
using DragonBones;
using System.Collections.Generic;
using UnityEngine.UI;

public class StarterPackBoxer : MonoBehaviour
{
    public int skinNum;
    public int danceNumber;
    public Vector3 Scale;
    public UnityArmatureComponent thisAnimator;

    public GameObject HelmSprite;

    public Vector3 HelmOffset;
    private GameObject helmInstance;

    private List<MeshRenderer> childMeshRenderers = new List<MeshRenderer>();

    private void Start()
    {   
            Init();
    }

    private void Init()
    {
        // The factory is cleared before loading and again after building, so its cache holds the
        // starter-pack data only while this armature is constructed.
        DragonBones.UnityFactory.factory.Clear(false);
        var dragonBonesData = Resources.Load<DragonBones.UnityDragonBonesData>("For_StartPack/starterpack_Data");
        dragonBonesData.textureAtlas = Resources.Load<DragonBonesAtlas>("For_StartPack/atlasAsset").thisAtlases;

        // 0.01 is the armature scale applied while loading, and 1 the texture scale.
        DragonBones.UnityFactory.factory.LoadData(dragonBonesData, false, 0.01f, 1);
        thisAnimator = DragonBones.UnityFactory.factory.BuildArmatureComponent("fatality", string.Empty, string.Empty, string.Empty);
        // With mesh combining off, each slot keeps its own child MeshRenderer, which the loop
        // below collects and SetSkin re-materials by name.
        thisAnimator.CloseCombineMeshs();
        thisAnimator.sortingOrder = 111;
        thisAnimator.transform.SetParent(gameObject.transform);
        // A RectTransform is added so the figure can be placed with anchoredPosition inside this
        // object's UI layout, at the inspector Scale.
        var rect = thisAnimator.gameObject.AddComponent<RectTransform>();
        rect.localScale = Scale;
        rect.position = Vector3.zero;
        rect.anchoredPosition = Vector2.zero;

        DragonBones.UnityFactory.factory.Clear(false);
        childMeshRenderers.Clear();
        foreach (Transform child in thisAnimator.transform)
        {
            childMeshRenderers.Add(child.GetComponent<MeshRenderer>());
            // The helmet copy is parented to the head slot so it follows that slot's animation.
            if (child.name == "head")
            {
                helmInstance = Instantiate(HelmSprite, child);
            }
        }
        // The armature must have a child named head, since helmInstance is assigned only in that
        // case.
        helmInstance.transform.localScale = new Vector3(1, 1, 1);
        // Plays dance<danceNumber> once, so isCompleted turns true when it ends and Update picks
        // the next dance.
        thisAnimator.animation.Play("dance" + danceNumber.ToString(), 1);
        SetSkin(skinNum);
    }

    private void Update()
    {
        if (thisAnimator.animation.isCompleted)
        {
            // Random.Range with int bounds excludes the upper one, so this plays dance1, dance2 or
            // dance3, again once.
            thisAnimator.animation.Play("dance" + Random.Range(1, 4).ToString(), 1);
        }
    }

    public void SetSkin(int skinNo)
    {
        thisAnimator.sortingOrder = 111;
        foreach (var child in childMeshRenderers)
        {
            // Each slot's material is loaded by its GameObject name from the boxer<skinNo> folder.
            // For skinNo 7 and a slot named head, the path is Assets/InBundles/boxer7/head.mat.
            child.material = AssetBundles_Manager.instance.allBoxers.LoadAsset<Material>("Assets/InBundles/boxer" + skinNo + "/" + child.gameObject.name + ".mat");
            if (child.gameObject.name == "head")
            {
                // A skin with no helm.png clears the helmet sprite, so a previous skin's helmet
                // does not stay visible.
                if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer" + skinNo + "/helm" + ".png") != null)
                {
                    helmInstance.GetComponent<SpriteRenderer>().sprite = AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer" + skinNo + "/helm" + ".png");
                }
                else
                {
                    helmInstance.GetComponent<SpriteRenderer>().sprite = null;
                }
            }
        }
    }
}
