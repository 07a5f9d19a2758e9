/*
 * Applies a punch when a fist touches a boxer. It ignores fists that have already landed or whose
 * side is not currently hitting. On a boxer body layer, it uses the collider's tag to subtract
 * head or body damage from that boxer's HP, spawn an effect, show a phrase and push the target.
 * Damage is plain when the side opposite the target is flagged as the player, and scaled by streak
 * or championship kills otherwise. The fist is then marked as spent, the body reacts through
 * BodyHit, and the fist bounces back.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using DG.Tweening;

public class FistCollision : MonoBehaviour {

    /// <summary>
    /// Base damage per landed hit; achievements are credited with this base amount, without
    /// difficulty scaling.
    /// </summary>
    public float HeadDamage, BodyDamage;
    public FistDraggable TargetFist;
    public float FistForceMultiplier, BodyForceMultiplier, HeadForceMultiplier;
    /// <summary>
    /// Damage growth per step: 7% per KillStreak outside a championship, 4% per championCountKill
    /// inside one.
    /// </summary>
    private float DifficultyStep = 0.07f;
    private float ChampDifficultyStep = 0.04f;

    private void OnCollisionEnter2D(Collision2D col)
    {
        // One contact per swing: HasHit is set after a landed hit, so later contacts from the same
        // swing are ignored.
        if (TargetFist.HasHit)
        {
            return;
        }

        // The fist counts only while BattleController reports its side, through IsLeftHit or
        // IsRightHit, as hitting.
        if ((TargetFist.IsLeft && !BattleController.instance.IsLeftHit) || (!TargetFist.IsLeft && !BattleController.instance.IsRightHit))
        {
            return;
        }

        // The punch sound plays for any contact that gets past these checks, even on layers that
        // neither block below handles.
        AudioPlayerBattle.Instance.PlayPunches();

        // Right boxer's layer. A collider has exactly one layer, so at most one of the two layer
        // blocks runs.
        if (col.collider.gameObject.layer == LayerMask.NameToLayer("R_Body"))
        {
            // Only the first contact point is used: for the effect position, the knockback normal
            // and the fist bounce.
            ContactPoint2D[] Colpoints = new ContactPoint2D[5];
            col.GetContacts(Colpoints);
            if (col.collider.tag == "Head")
            {
                VFXSpawner.instance.SpawnTeeth(Colpoints[0].point, Vector3.forward);
                // Example of scaled damage: HeadDamage 10 with KillStreak 5 gives 10 × 1.35 =
                // 13.5; in a championship with 10 kills it gives 10 × 1.4 = 14.
                if (BattleController.instance.IsLeftPlayer)
                {
                    BattleController.instance.R_BoxerHP -= HeadDamage;
                }
                else
                {
                    if (!Saver.isChampionship)
                    {
                        BattleController.instance.R_BoxerHP -= HeadDamage * (1 + Saver.KillStreak * DifficultyStep);
                    }
                    else
                    {
                        BattleController.instance.R_BoxerHP -= HeadDamage * (1 + Saver.championCountKill * ChampDifficultyStep);
                    }
                }

                AchievementsUpdate(true, true);
                BattlePhrases.instance.ShowPhrase(HitType.Head, !TargetFist.IsLeft);
                // While HP stays above zero, the target is pushed along the reversed contact
                // normal.
                if (BattleController.instance.R_BoxerHP > 0)
                {
                    col.collider.attachedRigidbody.AddForce(-Colpoints[0].normal * HeadForceMultiplier, ForceMode2D.Impulse);
                }
                else
                {
                    // At zero HP or below, outside training, the target's motion is reset and it
                    // gets a fixed shove along x. The shove's direction follows the sign of this
                    // object's lossyScale.x and its strength is twice the multiplier. In training
                    // no push is applied.
                    if (!BattleController.instance.isTraining)
                    {
                        col.collider.attachedRigidbody.velocity = Vector2.zero;
                        col.collider.attachedRigidbody.angularVelocity = 0;
                        col.collider.attachedRigidbody.AddForce(Vector2.left * transform.lossyScale.x * 2 * HeadForceMultiplier, ForceMode2D.Impulse);
                    }
                }
            }
            else if (col.collider.tag == "Body")
            {
                // Same rules as the head branch, using BodyDamage, a blood effect and
                // BodyForceMultiplier.
                VFXSpawner.instance.SpawnBlood(Colpoints[0].point, Vector3.forward);
                if (BattleController.instance.IsLeftPlayer)
                {
                    BattleController.instance.R_BoxerHP -= BodyDamage;
                }
                else
                {
                    if (!Saver.isChampionship)
                    {
                        BattleController.instance.R_BoxerHP -= BodyDamage * (1 + Saver.KillStreak * DifficultyStep);
                    }
                    else
                    {
                        BattleController.instance.R_BoxerHP -= BodyDamage * (1 + Saver.championCountKill * ChampDifficultyStep);
                    }
                }

                AchievementsUpdate(true, false);
                BattlePhrases.instance.ShowPhrase(HitType.Body, !TargetFist.IsLeft);

                if (BattleController.instance.R_BoxerHP > 0)
                {
                    col.collider.attachedRigidbody.AddForce(-Colpoints[0].normal * BodyForceMultiplier, ForceMode2D.Impulse);
                }
                else
                {
                    if (!BattleController.instance.isTraining)
                    {
                        col.collider.attachedRigidbody.velocity = Vector2.zero;
                        col.collider.attachedRigidbody.angularVelocity = 0;
                        col.collider.attachedRigidbody.AddForce(Vector2.left * transform.lossyScale.x * 2 * BodyForceMultiplier, ForceMode2D.Impulse);
                    }
                }
            }

            // Stats are skipped in hot seat; IsLeftPlayer decides whether the hit counts as the
            // player hitting or being hit.
            if (!BattleController.instance.IsHotSeat && BattleStats.instance != null)
            {
                if (BattleController.instance.IsLeftPlayer)
                {
                    BattleStats.instance.PlayerHits();
                }
                else
                {
                    BattleStats.instance.PlayerIsHit();
                }
            }
            // These steps run for any collider on the layer, including one tagged neither Head nor
            // Body, which takes no damage but still spends the fist.
            TargetFist.HasHit = true;
            TargetFist.IsActiveFist = false;
            col.collider.GetComponent<BodyHit>().Hit(TargetFist.thisRB);
            TargetFist.thisRB.velocity = Vector2.zero;
            // The bounce points from the contact point back to this object, scaled by
            // FistForceMultiplier: a fist at (1, 0) with a contact at (1.5, 0) gives (-0.5, 0) ×
            // multiplier.
            TargetFist.thisRB.AddForce((new Vector2(transform.position.x, transform.position.y) - Colpoints[0].point) * FistForceMultiplier, ForceMode2D.Impulse);
        }

        // Mirror of the right-layer block for the left boxer: effects face Vector3.back, L_BoxerHP
        // is reduced, plain damage applies when IsRightPlayer is set, and achievements are called
        // with isLeft false.
        if (col.collider.gameObject.layer == LayerMask.NameToLayer("L_Body"))
        {
            ContactPoint2D[] Colpoints = new ContactPoint2D[5];
            col.GetContacts(Colpoints);
            if (col.collider.tag == "Head")
            {
                VFXSpawner.instance.SpawnTeeth(Colpoints[0].point, Vector3.back);                
                if (BattleController.instance.IsRightPlayer)
                {
                    BattleController.instance.L_BoxerHP -= HeadDamage;
                }
                else
                {
                    if (!Saver.isChampionship)
                    {
                        BattleController.instance.L_BoxerHP -= HeadDamage * (1 + Saver.KillStreak * DifficultyStep);
                    }
                    else
                    {
                        BattleController.instance.L_BoxerHP -= HeadDamage * (1 + Saver.championCountKill * ChampDifficultyStep);
                    }
                }

                AchievementsUpdate(false, true);
                BattlePhrases.instance.ShowPhrase(HitType.Head, !TargetFist.IsLeft);
                if (BattleController.instance.L_BoxerHP > 0)
                {
                    col.collider.attachedRigidbody.AddForce(-Colpoints[0].normal * HeadForceMultiplier, ForceMode2D.Impulse);
                }
                else
                {
                    if (!BattleController.instance.isTraining)
                    {
                        col.collider.attachedRigidbody.velocity = Vector2.zero;
                        col.collider.attachedRigidbody.angularVelocity = 0;
                        col.collider.attachedRigidbody.AddForce(Vector2.left * transform.lossyScale.x * 2 * HeadForceMultiplier, ForceMode2D.Impulse);
                    }
                }
            }
            else if (col.collider.tag == "Body")
            {
                VFXSpawner.instance.SpawnBlood(Colpoints[0].point, Vector3.back);
                if (BattleController.instance.IsRightPlayer)
                {
                    BattleController.instance.L_BoxerHP -= BodyDamage;
                }
                else
                {
                    if (!Saver.isChampionship)
                    {
                        BattleController.instance.L_BoxerHP -= BodyDamage * (1 + Saver.KillStreak * DifficultyStep);
                    }
                    else
                    {
                        BattleController.instance.L_BoxerHP -= BodyDamage * (1 + Saver.championCountKill * ChampDifficultyStep);
                    }
                }

                AchievementsUpdate(false, false);
                BattlePhrases.instance.ShowPhrase(HitType.Body, !TargetFist.IsLeft);
                if (BattleController.instance.L_BoxerHP > 0)
                {
                    col.collider.attachedRigidbody.AddForce(-Colpoints[0].normal * BodyForceMultiplier, ForceMode2D.Impulse);
                }
                else
                {
                    if (!BattleController.instance.isTraining)
                    {
                        col.collider.attachedRigidbody.velocity = Vector2.zero;
                        col.collider.attachedRigidbody.angularVelocity = 0;
                        col.collider.attachedRigidbody.AddForce(Vector2.left * transform.lossyScale.x * 2 * BodyForceMultiplier, ForceMode2D.Impulse);
                    }
                }
            }

            if (!BattleController.instance.IsHotSeat && BattleStats.instance != null)
            {
                if (BattleController.instance.IsRightPlayer)
                {
                    BattleStats.instance.PlayerHits();
                }
                else
                {
                    BattleStats.instance.PlayerIsHit();
                }
            }
            TargetFist.HasHit = true;
            TargetFist.IsActiveFist = false;
            col.collider.GetComponent<BodyHit>().Hit(TargetFist.thisRB);
            TargetFist.thisRB.velocity = Vector2.zero;
            TargetFist.thisRB.AddForce((new Vector2(transform.position.x, transform.position.y) - Colpoints[0].point) * FistForceMultiplier, ForceMode2D.Impulse);
        }
    }

    /// <summary>
    /// Callers pass isLeft true for a hit on the right boxer. Nothing is recorded in training or
    /// hot seat. The credited amount is the base damage truncated to int, so 12.7 counts as 12.
    /// </summary>
    private void AchievementsUpdate(bool isLeft, bool isHeadHit)
    {
        if (BattleController.instance.isTraining || BattleController.instance.IsHotSeat)
            return;
        if (BattleStats.instance != null)
        {
            bool isPlayer = isLeft ? BattleController.instance.IsLeftPlayer : BattleController.instance.IsRightPlayer;
            float dmg = isHeadHit ? HeadDamage : BodyDamage;

            // The player's own hits feed Destroyer and, for head hits, the head-hit count; hits
            // the player takes feed Sufferer.
            if (isPlayer)
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.Destroyer, (int)dmg);
                if (isHeadHit)
                {
                    BattleStats.instance.PlayerHitsHead();
                }
            }
            else
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.Sufferer, (int)dmg);
            }

        }
    }
}
