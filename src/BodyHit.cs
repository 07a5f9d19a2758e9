/*
 * Spreads a body blow over the damageable parts: when the list is not empty, one random part takes
 * OnHit, and with two or more parts a second random draw, possibly the same part, follows with 55%
 * chance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BodyHit : MonoBehaviour {
    public List<DamageToParts> DamageableParts;
    public void Hit(Rigidbody2D otherRB)
    {
        if (DamageableParts.Count > 0)
        {
            DamageableParts[UnityEngine.Random.Range(0, DamageableParts.Count)].OnHit();
            if (DamageableParts.Count > 1 && UnityEngine.Random.value > 0.45f)
            {
                DamageableParts[UnityEngine.Random.Range(0, DamageableParts.Count)].OnHit();
            }
        }
    }
    public void Reset()
    {
        foreach(DamageToParts dtp in DamageableParts)
        {
            dtp.Reset();
        }
    }
}
