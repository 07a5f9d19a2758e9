/*
 * Dresses a DragonBones boxer figure from singleton fight data. Start, or ReStart later, sets the
 * figure's height from a floor marker, picks a winning skin and a losing skin, and hands them to
 * Setup. Setup walks the direct children: it collects damage renderers by exact name, gives every
 * other child a material from an asset bundle, and then has SetDamageSprite show or hide each
 * damage renderer. CheckForBodyAdds hangs an extra sprite under the "body" child. Awake must fill
 * anim before Start reads it, and the object is only deactivated once dressing is done.
 */
using DragonBones;
using UnityEngine;

public class AnimatedBoxerSpriteSetup : MonoBehaviour
{
    /// <summary>
    /// Only the y of this marker is used; x and z stay where the object was placed.
    /// </summary>
    public Transform FloorPosition;

    /// <summary>
    /// When false, Start and ReStart deactivate the object as their last step, after all materials
    /// are set.
    /// </summary>
    public bool StartActive;
    public GameObject BodySprite;
    /// <summary>
    /// Holds the copy made by CheckForBodyAdds, so the next call can destroy it before making a new
    /// one.
    /// </summary>
    public GameObject BodyAddsInstance;

    /// <summary>
    /// True selects the path that fills the m_ damage levels from one side's data and dresses every
    /// piece with PlayerSkin.
    /// </summary>
    public bool ManualSetup = false;
    public int manualSkin = 0; //for defaite and victory purposes

    /// <summary>
    /// Damage levels per slot, read only when ManualSetup is true. Start and ReStart overwrite them
    /// on that path, so values set in the inspector are replaced.
    /// </summary>
    public int m_Nose;
    public int m_R_Eye;
    public int m_L_Eye;
    public int m_Mouth;
    public int m_Body;

    /// <summary>
    /// First damage set, filled by Setup from the plain "damage" children and given the winning
    /// skin. None of the three sets is cleared between Setup calls, so a renderer found earlier
    /// stays if no child matches later.
    /// </summary>
    private MeshRenderer Nose;
    private MeshRenderer Mouth;
    private MeshRenderer R_Eye;
    private MeshRenderer L_Eye;
    private MeshRenderer Body_Damage;

    /// <summary>
    /// Second damage set, from the "2damage" children. In the automatic path it gets the losing
    /// skin.
    /// </summary>
    private MeshRenderer Nose2;
    private MeshRenderer Mouth2;
    private MeshRenderer R_Eye2;
    private MeshRenderer L_Eye2;
    private MeshRenderer Body_Damage2;

    /// <summary>
    /// Third damage set, dressed with the same skin and levels as the second.
    /// </summary>
    private MeshRenderer Nose22;
    private MeshRenderer Mouth22;
    private MeshRenderer R_Eye22;
    private MeshRenderer L_Eye22;
    private MeshRenderer Body_Damage22;

    /// <summary>
    /// Filled in Awake and read in Start, which runs later, to set the playback speed.
    /// </summary>
    public UnityArmatureComponent anim;

    private void Awake()
    {
        anim = GetComponent<UnityArmatureComponent>();
    }

    private void Start()
    {
        if (FloorPosition != null)
        {
            // Only the height changes, so the figure stands on the floor marker wherever it is
            // placed sideways.
            transform.position = new Vector3(transform.position.x, FloorPosition.position.y, transform.position.z);
        }

        if (ManualSetup == true)
        {
            // IsLeftPlayer picks which side's stored damage levels this figure shows.
            if (BattleController.instance.IsLeftPlayer == true)
            {
                m_Nose = BoxerSpriteInfo.instance.L_Nose;
                m_R_Eye = BoxerSpriteInfo.instance.L_R_Eye;
                m_L_Eye = BoxerSpriteInfo.instance.L_L_Eye;
                m_Mouth = BoxerSpriteInfo.instance.L_Mouth;
                m_Body = BoxerSpriteInfo.instance.L_Body_Damage;
            }
            else
            {
                m_Nose = BoxerSpriteInfo.instance.R_Nose;
                m_R_Eye = BoxerSpriteInfo.instance.R_R_Eye;
                m_L_Eye = BoxerSpriteInfo.instance.R_L_Eye;
                m_Mouth = BoxerSpriteInfo.instance.R_Mouth;
                m_Body = BoxerSpriteInfo.instance.R_Body_Damage;
            }

            // With the same skin on both arguments, the ordinary pieces and the prefixed 2/3/4
            // pieces all use the player's skin.
            Setup(BattleInfo.instance.PlayerSkin, BattleInfo.instance.PlayerSkin);
            // A DragonBones timeScale of 1000 runs the animation a thousand times faster than
            // normal. ReStart does not repeat this.
            anim.animation.timeScale = 1000;
        }
        else
        {
            // The winner's skin is always passed first. If the player won, the player's skin
            // dresses the ordinary pieces and the enemy's skin the prefixed ones; otherwise the
            // two swap.
            if (BoxerSpriteInfo.instance.IsPlayerWon == true)
            {
                Setup(BattleInfo.instance.PlayerSkin, BattleInfo.instance.EnemySkin);
            }
            else
            {
                Setup(BattleInfo.instance.EnemySkin, BattleInfo.instance.PlayerSkin);
            }
        }

        // Deactivating comes after Setup, so a hidden figure is already fully dressed when
        // something activates it.
        if (StartActive == false)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This is the same as Start, but it fetches the armature again and leaves the animation time
    /// scale untouched. It can be used to dress the figure again after the fight data changes; the
    /// body extras of the earlier run are replaced.
    /// </summary>
    public void ReStart()
    {
        // The armature is fetched again here because ReStart does not depend on Awake having run.
        anim = GetComponent<UnityArmatureComponent>();
        if (FloorPosition != null)
        {
            transform.position = new Vector3(transform.position.x, FloorPosition.position.y, transform.position.z);
        }

        if (ManualSetup == true)
        {
            if (BattleController.instance.IsLeftPlayer == true)
            {
                m_Nose = BoxerSpriteInfo.instance.L_Nose;
                m_R_Eye = BoxerSpriteInfo.instance.L_R_Eye;
                m_L_Eye = BoxerSpriteInfo.instance.L_L_Eye;
                m_Mouth = BoxerSpriteInfo.instance.L_Mouth;
                m_Body = BoxerSpriteInfo.instance.L_Body_Damage;
            }
            else
            {
                m_Nose = BoxerSpriteInfo.instance.R_Nose;
                m_R_Eye = BoxerSpriteInfo.instance.R_R_Eye;
                m_L_Eye = BoxerSpriteInfo.instance.R_L_Eye;
                m_Mouth = BoxerSpriteInfo.instance.R_Mouth;
                m_Body = BoxerSpriteInfo.instance.R_Body_Damage;
            }

            Setup(BattleInfo.instance.PlayerSkin, BattleInfo.instance.PlayerSkin);
        }
        else
        {
            if (BoxerSpriteInfo.instance.IsPlayerWon == true)
            {
                Setup(BattleInfo.instance.PlayerSkin, BattleInfo.instance.EnemySkin);
            }
            else
            {
                Setup(BattleInfo.instance.EnemySkin, BattleInfo.instance.PlayerSkin);
            }
        }

        if (StartActive == false)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Win_Skin dresses the ordinary pieces and Lose_Skin dresses the pieces whose names start with
    /// 2, 3 or 4. Which bundle the winning pieces fall back to depends on whether the winning
    /// skin is PlayerSkin; the losing pieces fall back to their own skin's side. Damage renderers
    /// are collected by exact child name, and both the "2damage?1" and "3damage?" names fill the
    /// same third set, so whichever child comes later in the hierarchy wins.
    /// </summary>
    private void Setup(int Win_Skin, int Lose_Skin)
    {
        // The losing skin's extra pieces come from the bundle of the side that skin belongs to.
        AssetBundle LoseAdds = Lose_Skin == BattleInfo.instance.PlayerSkin ? BattleInfo.instance.PlayerSkinAdds : BattleInfo.instance.EnemySkinAdds;
        // Enumerating a Transform gives only its direct children, so deeper descendants are
        // neither dressed nor collected.
        foreach (Transform child in transform)
        {
            string name = child.name;
            // Exact-name cases only store renderers. These damage children get no skin material in
            // this loop, only the damage material set later.
            switch (name)
            {
                // Suffix letters map to slots as the cases show: D is the mouth, U the nose, R the
                // right eye, L the left eye and B the body.
                case "damageD":
                    Mouth = child.GetComponent<MeshRenderer>();
                    break;
                case "damageU":
                    Nose = child.GetComponent<MeshRenderer>();
                    break;
                case "damageR":
                    R_Eye = child.GetComponent<MeshRenderer>();
                    break;
                case "damageL":
                    L_Eye = child.GetComponent<MeshRenderer>();
                    break;
                case "damageB":
                    Body_Damage = child.GetComponent<MeshRenderer>();
                    break;
                // The "2damage" names are caught here before the default branch, so their leading
                // 2 is never removed as it is for other prefixed pieces.
                case "2damageD":
                    Mouth2 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageU":
                    Nose2 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageR":
                    R_Eye2 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageL":
                    L_Eye2 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageB":
                    Body_Damage2 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageD1":
                    Mouth22 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageU1":
                    Nose22 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageR1":
                    R_Eye22 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageL1":
                    L_Eye22 = child.GetComponent<MeshRenderer>();
                    break;
                case "2damageB1":
                    Body_Damage22 = child.GetComponent<MeshRenderer>();
                    break;
                case "3damageD":
                    Mouth22 = child.GetComponent<MeshRenderer>();
                    break;
                case "3damageU":
                    Nose22 = child.GetComponent<MeshRenderer>();
                    break;
                case "3damageR":
                    R_Eye22 = child.GetComponent<MeshRenderer>();
                    break;
                case "3damageL":
                    L_Eye22 = child.GetComponent<MeshRenderer>();
                    break;
                case "3damageB":
                    Body_Damage22 = child.GetComponent<MeshRenderer>();
                    break;
                default:
                    // The branch chosen decides which side's extra bundle serves as the fallback
                    // for ordinary pieces.
                    if (Win_Skin == BattleInfo.instance.PlayerSkin)
                    {
                        if (name.StartsWith("2") || name.StartsWith("3") ||
                            name.StartsWith("4")) //part combined pieces to avoid various double damage combinations
                        {
                            // Dropping the first character turns "2arm" into "arm". With Lose_Skin
                            // 5, the path becomes "Assets/InBundles/boxer5/arm.mat".
                            name = name.Substring(1);
                            // The shared bundle is tried first and the losing side's bundle
                            // second. If neither has the asset, the child keeps its current
                            // material.
                            if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Material>(
                                    "Assets/InBundles/boxer" + Lose_Skin + "/" + name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = AssetBundles_Manager.instance
                                    .allBoxers.LoadAsset<Material>("Assets/InBundles/boxer" + Lose_Skin + "/" +
                                        name + ".mat");
                            }
                            else if (LoseAdds
                                         .LoadAsset<Material>("Assets/InBundles/boxer" + Lose_Skin + "/" +
                                             name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = LoseAdds
                                    .LoadAsset<Material>("Assets/InBundles/boxer" + Lose_Skin + "/" + name + ".mat");
                            }
                        }
                        else
                        {
                            if (name == "body")
                            {
                                // The body extra is attached before the body's own material is
                                // set, and it always uses the winning skin.
                                CheckForBodyAdds(child, Win_Skin);
                            }

                            // Win_Skin equals PlayerSkin in this branch, so the fallback below
                            // correctly goes to the player's extra bundle.
                            if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Material>(
                                    "Assets/InBundles/boxer" + Win_Skin + "/" + name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = AssetBundles_Manager.instance
                                    .allBoxers.LoadAsset<Material>("Assets/InBundles/boxer" + Win_Skin + "/" +
                                        name + ".mat");
                            }
                            else if (BattleInfo.instance.PlayerSkinAdds
                                         .LoadAsset<Material>("Assets/InBundles/boxer" + Win_Skin + "/" +
                                             name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = BattleInfo.instance.PlayerSkinAdds
                                    .LoadAsset<Material>("Assets/InBundles/boxer" + Win_Skin + "/" + name + ".mat");
                            }
                        }
                    }
                    else
                    {
                        if (name.StartsWith("2") || name.StartsWith("3") ||
                            name.StartsWith("4")) //part combined pieces to avoid various double damage combinations
                        {
                            name = name.Substring(1);
                            // In this branch the fallback for prefixed pieces is PlayerSkinAdds,
                            // whatever Lose_Skin is.
                            if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Material>(
                                    "Assets/InBundles/boxer" + Lose_Skin + "/" + name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = AssetBundles_Manager.instance
                                    .allBoxers.LoadAsset<Material>("Assets/InBundles/boxer" + Lose_Skin + "/" +
                                        name + ".mat");
                            }
                            else if (BattleInfo.instance.PlayerSkinAdds
                                         .LoadAsset<Material>("Assets/InBundles/boxer" + Lose_Skin + "/" +
                                             name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = BattleInfo.instance.PlayerSkinAdds
                                    .LoadAsset<Material>("Assets/InBundles/boxer" + Lose_Skin + "/" + name + ".mat");
                            }
                        }
                        else
                        {
                            if (name == "body")
                            {
                                CheckForBodyAdds(child, Win_Skin);
                            }

                            // Here the winner is not the player, so ordinary pieces fall back to
                            // the enemy's extra bundle.
                            if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Material>(
                                    "Assets/InBundles/boxer" + Win_Skin + "/" + name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = AssetBundles_Manager.instance
                                    .allBoxers.LoadAsset<Material>("Assets/InBundles/boxer" + Win_Skin + "/" +
                                        name + ".mat");
                            }
                            else if (BattleInfo.instance.EnemySkinAdds
                                         .LoadAsset<Material>("Assets/InBundles/boxer" + Win_Skin + "/" +
                                             name + ".mat") != null)
                            {
                                child.GetComponent<MeshRenderer>().material = BattleInfo.instance.EnemySkinAdds
                                    .LoadAsset<Material>("Assets/InBundles/boxer" + Win_Skin + "/" + name + ".mat");
                            }
                        }
                    }

                    break;
            }
        }
        //loose animation part


        if (ManualSetup == false)
        {
            // In the automatic path the winning set always reads the R_ levels and both losing
            // sets read the L_ levels, whichever side won. Example: R_R_Eye of 2 gives 2 + 8 = 10,
            // which loads damage_10.mat.
            SetDamageSprite(Win_Skin, BoxerSpriteInfo.instance.R_Nose, Nose);
            SetDamageSprite(Win_Skin, BoxerSpriteInfo.instance.R_R_Eye + 8, R_Eye);
            SetDamageSprite(Win_Skin, BoxerSpriteInfo.instance.R_L_Eye + 16, L_Eye);
            SetDamageSprite(Win_Skin, BoxerSpriteInfo.instance.R_Mouth + 24, Mouth);
            SetDamageSprite(Win_Skin, BoxerSpriteInfo.instance.R_Body_Damage + 32, Body_Damage);

            // The second and third sets get identical skin and levels, so whichever of them is
            // visible shows the same damage.
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_Nose, Nose2);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_R_Eye + 8, R_Eye2);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_L_Eye + 16, L_Eye2);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_Mouth + 24, Mouth2);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_Body_Damage + 32, Body_Damage2);

            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_Nose, Nose22);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_R_Eye + 8, R_Eye22);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_L_Eye + 16, L_Eye22);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_Mouth + 24, Mouth22);
            SetDamageSprite(Lose_Skin, BoxerSpriteInfo.instance.L_Body_Damage + 32, Body_Damage22);
        }
        else
        {
            //victory defeat animation part

            SetDamageSprite(Win_Skin, m_Nose, Nose);
            // All three sets use Win_Skin and the m_ levels, so the figure shows a single side's
            // damage on every set.
            SetDamageSprite(Win_Skin, m_R_Eye + 8, R_Eye);
            SetDamageSprite(Win_Skin, m_L_Eye + 16, L_Eye);
            SetDamageSprite(Win_Skin, m_Mouth + 24, Mouth);
            SetDamageSprite(Win_Skin, m_Body + 32, Body_Damage);

            // Start and ReStart pass PlayerSkin as Win_Skin on this path, so every set here reads
            // the player's extra bundle.
            SetDamageSprite(Win_Skin, m_Nose, Nose2);
            SetDamageSprite(Win_Skin, m_R_Eye + 8, R_Eye2);
            SetDamageSprite(Win_Skin, m_L_Eye + 16, L_Eye2);
            SetDamageSprite(Win_Skin, m_Mouth + 24, Mouth2);
            SetDamageSprite(Win_Skin, m_Body + 32, Body_Damage2);

            SetDamageSprite(Win_Skin, m_Nose, Nose22);
            SetDamageSprite(Win_Skin, m_R_Eye + 8, R_Eye22);
            SetDamageSprite(Win_Skin, m_L_Eye + 16, L_Eye22);
            SetDamageSprite(Win_Skin, m_Mouth + 24, Mouth22);
            SetDamageSprite(Win_Skin, m_Body + 32, Body_Damage22);
        }
    }

    /// <summary>
    /// Extras are only added while a FatalityAnimationController exists. Each call replaces the
    /// copy that the earlier call put under the body.
    /// </summary>
    private void CheckForBodyAdds(Transform child, int skin)
    {
        // Returning here also leaves any earlier BodyAddsInstance in place.
        if (FatalityAnimationController.instance == null)
        {
            return;
        }

        if (BodyAddsInstance != null)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old copy may still
            // exist for the rest of this frame.
            Destroy(BodyAddsInstance);
        }

        // The second argument makes the new copy a child of the "body" transform, so it follows
        // the body bone.
        BodyAddsInstance =
            Instantiate(FatalityAnimationController.instance.BodyAddsInstance, child);
        // Only the shared bundle is searched for body_adds.png; the side-specific extra bundles
        // are not tried.
        if (AssetBundles_Manager.instance.allBoxers.LoadAsset<Sprite>("Assets/InBundles/boxer" + skin +
                "/body_adds.png") != null)
        {
            BodyAddsInstance.GetComponent<SpriteRenderer>().sprite = AssetBundles_Manager.instance.allBoxers
                .LoadAsset<Sprite>("Assets/InBundles/boxer" + skin + "/body_adds.png");
        }
        else
        {
            // Clearing the sprite leaves the copy in place but draws nothing, instead of showing
            // the prefab's own sprite.
            BodyAddsInstance.GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    /// <summary>
    /// Each damage slot is a block of 8 material indices: nose 0-7, right eye 8-15, left eye 16-23,
    /// mouth 24-31, body 32-39. A level that lands on a block start (level 0 plus its offset) means
    /// no damage, so the renderer is hidden instead of getting a material (and shown again once it
    /// gets one). Example: mouth level 3 gives 24 + 3 = 27, loading damage_27.mat, while mouth
    /// level 0 gives 24 and disables the mouth renderer. A level of 8 or more would spill into the
    /// next slot's block.
    /// </summary>
    private void SetDamageSprite(int skinNo, int damageAmount, MeshRenderer targetRenderer)
    {
        // A slot whose child was never found stays null and is skipped, so figures without some
        // damage pieces still work.
        if (targetRenderer == null)
        {
            return;
        }

        // The bundle is chosen by comparing with PlayerSkin. If both sides use the same skin
        // number, the player's extra bundle is always used.
        if (skinNo == BattleInfo.instance.PlayerSkin)
        {
            // The modulo is applied to the already offset value, so a block start of 0, 8, 16, 24
            // or 32 hides the renderer.
            if (damageAmount % 8 != 0)
            {
                targetRenderer.material = BattleInfo.instance.PlayerSkinAdds
                    .LoadAsset<Material>("Assets/InBundles/boxer" + skinNo +
                        "/damage_" + damageAmount + ".mat");
                // Enabling again is needed because an earlier call with level 0 may have hidden
                // this renderer.
                targetRenderer.enabled = true;
            }
            else
            {
                targetRenderer.enabled = false;
            }
        }
        else
        {
            // Same rule as above, but materials come from the enemy's extra bundle.
            if (damageAmount % 8 != 0)
            {
                targetRenderer.material =
                    BattleInfo.instance.EnemySkinAdds.LoadAsset<Material>("Assets/InBundles/boxer" + skinNo +
                        "/damage_" + damageAmount + ".mat");
                targetRenderer.enabled = true;
            }
            else
            {
                // Hiding is enough for level 0, and the renderer's earlier material stays for when
                // it is shown again.
                targetRenderer.enabled = false;
            }
        }
    }
}
