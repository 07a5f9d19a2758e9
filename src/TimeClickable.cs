/*
 * A tappable falling item for the time mini game. It drifts down on a random sideways curve,
 * spins, and destroys itself after three seconds. A tap adds 1.5 to the startTime of the
 * BattleController reached through TimeMiniGame.instance, so a TimeMiniGame must exist when it is
 * tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TimeClickable : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
    public float moveSpeed, rotationSpeed;
    public float dirOffset;

    float dirChangeDynamic;
    Vector3 direction;
    float dirChange;
    float border;
    bool isClicked;

    void Start()
    {
        // border is the world x at 75% of the viewport width. Items spawned outside -border to
        // border only drift back inward.
        border = Camera.main.ViewportToWorldPoint(new Vector3(0.75f, 0, Camera.main.nearClipPlane)).x;
        direction = (Vector3.down + (Vector3.right * Random.Range(-dirOffset, dirOffset))).normalized;
        if (transform.position.x > -border && transform.position.x < border)
        {
            dirChange = Random.Range(-1f, 1f);
            dirChangeDynamic = Random.Range(-1f, 1f);
        }
        else if (transform.position.x <= -border)
        {
            dirChange = Random.Range(0, 1f);
            dirChangeDynamic = Random.Range(0, 1f);
        }
        else if (transform.position.x >= border)
        {
            dirChange = Random.Range(-1f, 0);
            dirChangeDynamic = Random.Range(-1f, 0);
        }
        Destroy(gameObject, 3);
    }

    void Update()
    {
        transform.position += direction * moveSpeed * Time.deltaTime + (Vector3.right * dirChange * Time.deltaTime);
        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime, Space.World);

        // dirChange changes at a constant rate: dirChangeDynamic 0.5 adds 5 to the sideways speed
        // every second.
        dirChange += dirChangeDynamic * 10 * Time.deltaTime; 
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Clicked();
    }

    /// <summary>
    /// Pressing and then releasing can reach Clicked twice in one frame, since Destroy takes effect
    /// only at the end of the frame; the item counts once.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        Clicked();
    }

    void Clicked()
    {
        if (isClicked) { return; }
        isClicked = true;
        TimeMiniGame.instance.BC.startTime += 1.5f;
        Destroy(gameObject);
    }
}
