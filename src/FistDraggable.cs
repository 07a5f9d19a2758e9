/*
 * Drives one boxer fist: a player drags it with the pointer, and on release StartHit throws it
 * with a force toward AimPoint. BattleController's IsLeftHit or IsRightHit flag for this side
 * blocks a new swing until ActivateHit clears it. Calls run in order: OnBeginDrag or StartDrag,
 * then OnDrag, then OnEndDrag or EndDrag, then StartHit, which schedules ActivateHit after a delay
 * that grows with distance. The fist and its pairedFist share one turn: a drag cannot begin while
 * the pair is dragging, and starting one makes this fist active and the pair inactive. While the
 * fist is idle, a sine force sways it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FistDraggable : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// HasHit turns false when a swing starts and true again in ActivateHit. ActivateHit reads a
    /// value that is still false as a miss.
    /// </summary>
    public bool IsPlayer, IsLeft, IsActiveFist, HasHit;
    public Transform AimPoint, RestPoint;
    public float ForceMult, StopVelocity, AttackCooldown;
    public FistDraggable pairedFist;
    public YourSideIndication thisIndicator;
    public Rigidbody2D thisRB;

    bool isDragging;
    PointerEventData currentData;
    /// <summary>
    /// Depth from the main camera to the fist. It is added back after ScreenToWorldPoint so the
    /// dragged fist keeps its original z.
    /// </summary>
    float cameraOffset;

    public Vector2 IdleMoveDirection;
    public float IdleMoveForce, IdleMoveRate, IdleMoveOffset;
    float lastIdleMove;

    void Start()
    {
        // Starting true lets the idle sway run before any swing, and keeps the first ActivateHit
        // from counting as a miss.
        HasHit = true;
        thisRB = GetComponent<Rigidbody2D>();

        cameraOffset = transform.position.z - Camera.main.transform.position.z;
        lastIdleMove = Time.time + IdleMoveOffset;
    }

    void Update()
    {
        if (IsPlayer)
        {
            if (isDragging && currentData != null) 
            {
                // The fist follows the pointer here in Update, not in OnDrag, by reading the
                // PointerEventData saved in OnBeginDrag.
                transform.position = Camera.main.ScreenToWorldPoint(currentData.position) + new Vector3(0, 0, cameraOffset);
            }
        }
        

        if (!isDragging && HasHit)
        {
            // The push varies as a sine wave. With IdleMoveRate 2 and IdleMoveForce 5, it swings
            // between +5 and -5 along IdleMoveDirection, with a period of about 3.14 seconds.
            thisRB.AddForce(IdleMoveDirection.normalized * Mathf.Sin((Time.time + IdleMoveOffset) * IdleMoveRate) * IdleMoveForce, ForceMode2D.Force);
        }


        //Bot Training
        if (transform.childCount > 1)
        {
            // Child 1 is the tutorial hint; it is shown again only once the fist has nearly
            // stopped (speed under about 9, since 9 squared is 81) and neither fist is dragged.
            if (!isDragging && !pairedFist.isDragging && !transform.GetChild(1).gameObject.activeSelf)
            {
                if (thisRB.velocity.sqrMagnitude < 80)
                {
                    transform.GetChild(1).gameObject.SetActive(true);
                    // This branch runs only while the hint is inactive, so the animation restarts
                    // each time the hint reappears.
                    BattleController.instance.TutorialAnimation.animation.Play("fatality");
                }
            }

            // Any drag by either fist hides the hint again.
            if (isDragging || pairedFist.isDragging)
            {
                transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Invoked by StartHit once the swing's travel time has passed. If nothing set HasHit during
    /// the swing, a miss phrase appears for the other side and, outside training, miss stats
    /// update. Clearing this side's flag afterwards lets StartDrag and EndDrag accept a new swing.
    /// </summary>
    public void ActivateHit()
    {
        if (!HasHit)
        {
            BattlePhrases.instance.ShowPhrase(HitType.Miss, !IsLeft);
            if (BattleStats.instance != null && !BattleController.instance.isTraining)
            {
                BattleStats.instance.UpdateAchievement(AchievementEnum.NonAchiever);
                BattleStats.instance.MissCount++;
            }
        }

        HasHit = true;
        IsActiveFist = false;
        if (IsLeft)
        {
            BattleController.instance.IsLeftHit = false;
        }
        else
        {
            BattleController.instance.IsRightHit = false;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Touching a player fist dismisses both side indicators, even when the drag itself is
        // refused below.
        if (IsPlayer && thisIndicator.gameObject.activeSelf)
        {
            thisIndicator.Deactivate();
            pairedFist.thisIndicator.Deactivate();
        }

        // Only one fist of the pair can be dragged at a time.
        if (pairedFist.isDragging) { return; }
        currentData = eventData;
        // A non-player fist records the pointer data but starts no drag here.
        if (!IsPlayer) { return; }
        StartDrag();
    }

    public void StartDrag()
    {
        // For a non-player fist the side flag is cleared first, so the check below always passes,
        // even if an earlier swing is still pending.
        if (!IsPlayer)
        {
            if (IsLeft)
            {
                BattleController.instance.IsLeftHit = false;
            }
            else
            {
                BattleController.instance.IsRightHit = false;
            }
        }

        //when hit process finished
        if ((IsLeft && !BattleController.instance.IsLeftHit)||(!IsLeft && !BattleController.instance.IsRightHit))
        {
            // This fist becomes the active one and the paired fist stops being active. HasHit
            // false marks a swing that is waiting for a hit.
            IsActiveFist = true;
            pairedFist.IsActiveFist = false;
            HasHit = false;

            isDragging = true;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDragging)
        {
            if (IsLeft)
            {
                // The drag is cut off once the fist goes more than 3 units past its own boxer: a
                // left fist at x 3.5 with LeftBoxer at x 0 stops. Update then stops following, and
                // OnEndDrag returns without throwing.
                if (transform.position.x > BattleController.instance.LeftBoxer.transform.position.x + 3)
                {
                    isDragging = false;
                }
            }
            if (!IsLeft)
            {
                if (transform.position.x < BattleController.instance.RightBoxer.transform.position.x - 3)
                {
                    isDragging = false;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDragging) { return; }
        EndDrag();
    }

    public void EndDrag()
    {
        // If this side's swing is still pending, isDragging stays true and no throw happens.
        if ((IsLeft && !BattleController.instance.IsLeftHit) || (!IsLeft && !BattleController.instance.IsRightHit))
        {
            isDragging = false;
            currentData = null;
            StartHit();
        }
    }

    void StartHit()
    {
        // If this side's boxer HP is below zero, the swing is cancelled without a miss, a timer or
        // any force. HP of exactly 0 still throws.
        if (IsLeft && BattleController.instance.L_BoxerHP < 0)
        {
            HasHit = true;
            IsActiveFist = false;
            return;
        }
        else if (!IsLeft && BattleController.instance.R_BoxerHP < 0)
        {
            HasHit = true;
            IsActiveFist = false;
            return;
        }

        if (IsLeft)
        {
            BattleController.instance.IsLeftHit = true;
        }
        else
        {
            BattleController.instance.IsRightHit = true;
        }
        // The delay is distance times AttackCooldown: 4 units with AttackCooldown 0.1 frees the
        // side flag after 0.4 seconds.
        Invoke("ActivateHit", (AimPoint.position - transform.position).magnitude * AttackCooldown);

        // Leftover motion is scaled first, so with StopVelocity 0.2 a fifth of it remains
        // alongside the new push.
        thisRB.angularVelocity *= StopVelocity;
        thisRB.velocity *= StopVelocity;

        // The force grows with distance: an offset of (3, 1) with ForceMult 100 gives (300, 100),
        // applied in Force mode on the next physics step.
        Vector3 force = (AimPoint.position - transform.position) * ForceMult;
        thisRB.AddForce(new Vector3(force.x, force.y, 0));
    }
}
