/*
 * Keeps a single curtain animation alive across scene loads: PlayCurtain turns the DragonBones
 * armature on, plays its clip once with a sound, and Invoke turns the armature off 1.5 seconds
 * later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class BattleFade : MonoBehaviour {
    public UnityArmatureComponent thisAnimator;
    Camera thisCamera;
    public static BattleFade instance;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
            thisAnimator = GetComponent<UnityArmatureComponent>();
            DontDestroyOnLoad(this.gameObject);
            thisAnimator.animation.Stop("animtion0");
            thisAnimator.enabled = false;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void PlayCurtain()
    {
        if(AudioPlayer.Instance != null)
        {
            AudioPlayer.Instance.PlayСurtains();
        }

        thisAnimator.enabled = true;
        thisAnimator.animation.Play("animtion0", 1);
        Invoke("TurnOff", 1.5f);
    }

    private void Update()
    {
        // The camera reference goes null when a scene load destroys the old camera, so the curtain
        // re-centres on the new main camera's height.
        if (thisCamera == null)
        {
            thisCamera = Camera.main;
            transform.position = new Vector3(0, thisCamera.transform.position.y, 0);
        }
   }

    void TurnOff()
    {
        thisAnimator.enabled = false;
    }

}
