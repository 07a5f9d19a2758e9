using UnityEngine;

/// <summary>
/// One hittable part of a battle boxer. Its damage level (0 to 7) is kept in the part's counter on
/// Boxer and shown on this object's renderer with the skin's damage material, numbered in blocks of
/// 8 per part as AnimatedBoxerSpriteSetup reads them (nose 0-7, right eye 8-15, left eye 16-23,
/// mouth 24-31, body 32-39); level 0 hides the renderer.
/// </summary>
public class DamageToParts : MonoBehaviour
{
    public enum Part { Nose = 0, R_Eye = 1, L_Eye = 2, Mouth = 3, Body = 4 }

    public BoxerController Boxer;
    public Part part;

    public void OnHit()
    {
        ref int level = ref Counter();
        level = Mathf.Min(level + 1, 7);
        Show(level);
    }

    public void Reset()
    {
        Counter() = 0;
        Show(0);
    }

    ref int Counter()
    {
        switch (part)
        {
            case Part.Nose: return ref Boxer.NoseDamage;
            case Part.R_Eye: return ref Boxer.R_EyeDamage;
            case Part.L_Eye: return ref Boxer.L_EyeDamage;
            case Part.Mouth: return ref Boxer.MouthDamage;
            default: return ref Boxer.BodyDamage;
        }
    }

    void Show(int level)
    {
        MeshRenderer rend = GetComponent<MeshRenderer>();
        if (rend == null)
        {
            return;
        }
        // Same bundle rule as AnimatedBoxerSpriteSetup.SetDamageSprite: the player's skin reads
        // PlayerSkinAdds, any other skin EnemySkinAdds.
        int skin = Boxer == BattleController.instance.LeftBoxer ? BattleController.instance.LeftBoxerSkin : BattleController.instance.RightBoxerSkin;
        AssetBundle adds = skin == BattleInfo.instance.PlayerSkin ? BattleInfo.instance.PlayerSkinAdds : BattleInfo.instance.EnemySkinAdds;
        rend.enabled = level > 0 && adds != null;
        if (rend.enabled)
        {
            rend.material = adds.LoadAsset<Material>("Assets/InBundles/boxer" + skin + "/damage_" + ((int)part * 8 + level) + ".mat");
        }
    }
}
