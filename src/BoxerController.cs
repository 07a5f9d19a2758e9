/*
 * Sets a boxer on the battle floor, knocks its helmet and body armour loose as physics bodies once
 * enough damage builds up, and for AI boxers throws punches on its own. After a cooldown,
 * GenerateHit picks a fist, strength, duration and direction. Update then slides that fist from
 * its rest point along the direction over the duration and releases it.
 */
using UnityEngine;

public class BoxerController : MonoBehaviour {
    public FistDraggable LFistDraggable;
    public FistDraggable RFistDraggable;
    public GameObject BodyCollider;
    public GameObject HeadCollider;
    public GameObject LFistCollider;
    public GameObject RFistCollider;
    public Rigidbody2D GroundJoint;
    public Transform PhrasePosition;
    public Rigidbody2D HelmRB, BodyAddsRB;
    public int BodyDamage, R_EyeDamage, L_EyeDamage, MouthDamage, NoseDamage;
    public bool IsAI;
    //на такой дистанции от его базового места (straight) это тело наносит удар
    public Vector3 minDirection, maxDirection;
    public float minStrength, maxStrength;
    public float minDuration, maxDuration;
    public float minCooldown, maxCooldown;
    float lastHit, lastStartHit;
    bool HelmOut, BodyAddsOut;

    Vector3 currentDirection;
    float currentStrength;
    float currentDuration;
    float currentCooldown;

    FistDraggable currentFist;
    bool isDragging;
    // Use this for initialization
    void Start () {
        transform.position = new Vector3(transform.position.x, BattleController.instance.FloorPosition.position.y, transform.position.z);
        lastHit = Time.time;
        currentCooldown = maxCooldown;
        if(BattleController.instance.isTraining)
        {
            // In training the helmet counts as already out, so face damage never knocks it off.
            HelmOut = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Face damage totalling 2 or more frees the helmet once. The impulse follows localScale.x,
        // so a mirrored boxer throws the helmet the other way.
        if(!HelmOut && (R_EyeDamage + L_EyeDamage + MouthDamage + NoseDamage) > 1)
        {
            HelmRB.bodyType = RigidbodyType2D.Dynamic;
            HelmRB.AddForce(Vector2.right * transform.localScale.x * 20f, ForceMode2D.Impulse);
            HelmOut = true;
        }
        if(!BodyAddsOut && BodyDamage > 2)
        {
            BodyAddsRB.bodyType = RigidbodyType2D.Dynamic;
            BodyAddsRB.AddForce(Vector2.right * transform.localScale.x * 20f , ForceMode2D.Impulse);
            BodyAddsRB.AddTorque(100f);
            BodyAddsOut = true;
        }

        if(!IsAI)
        {
            return;
        }
        //update
        if (isDragging)
        {
            // Progress runs from 0 to 1 over currentDuration; for example, 0.1 s into a 0.4 s
            // punch the fist sits a quarter of the way out.
            currentFist.transform.position = Vector3.Lerp(currentFist.RestPoint.position, currentFist.RestPoint.position + currentDirection.normalized * currentStrength, (Time.time - lastStartHit) / currentDuration);

            if (lastStartHit + currentDuration < Time.time)
            {
                currentFist.EndDrag();
                isDragging = false;
                lastHit = Time.time;
            }
        }
        //generate hit
        if (!isDragging && lastHit + currentCooldown < Time.time)
        {
            GenerateHit();
            currentFist.StartDrag();
            currentFist.HasHit = false;
            lastStartHit = Time.time;
            isDragging = true;
        } 
    }

    void GenerateHit()
    {
        if (Random.value > 0.5)
        {
            currentFist = RFistDraggable;
        }
        else
        {
            currentFist = LFistDraggable;
        }
        if (!Saver.isChampionship)
        {
            // Each kill in the streak cuts the cooldown by 3 percent, down to a floor of 30
            // percent. A streak of 10 gives 0.7 times the cooldown, and a streak of 24 or more
            // gives 0.3.
            currentCooldown = Random.Range(minCooldown, maxCooldown) * Mathf.Max(0.3f, 1 - Saver.KillStreak * 0.03f);
        }
        else
        {
            currentCooldown = Random.Range(minCooldown, maxCooldown) * Mathf.Max(0.3f, 1 - Saver.championCountKill * 0.03f);
        }
        currentStrength = Random.Range(minStrength, maxStrength);
        currentDuration = Random.Range(minDuration, maxDuration);
        currentDirection = Vector3.Lerp(minDirection, maxDirection, Random.value);
    }
}
