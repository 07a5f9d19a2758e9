/*
 * A falling tooth for TeethMiniGame. It moves like the time items but with a gentler curve change,
 * spins, and destroys itself after three seconds. A destroyed tooth becomes null in the mini
 * game's list, which its end check waits for.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToothClickable : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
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
        border = Camera.main.ViewportToWorldPoint(new Vector3(0.75f, 0, Camera.main.nearClipPlane)).x;
        // The direction points down with a random tilt: dirOffset 0.5 allows a sideways part of up
        // to 0.5 before normalizing.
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

        // Here the rate is 7: dirChangeDynamic 0.5 adds 3.5 to the sideways speed each second.
        dirChange += dirChangeDynamic * 7 * Time.deltaTime; 
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Clicked();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Clicked();
    }

    void Clicked()
    {
        // Press and release can both arrive before the end-of-frame destroy; the tooth counts once.
        if (isClicked) { return; }
        isClicked = true;
        // Lights the slot at the HitCount value before the increment. Hits past TeethNeeded still
        // count but have no slot.
        if (TeethMiniGame.instance.HitCount < TeethMiniGame.instance.TeethNeeded)
        {
            TeethMiniGame.instance.UIPanel.GetChild(TeethMiniGame.instance.HitCount).GetChild(0).gameObject.SetActive(true);

        }
        TeethMiniGame.instance.HitCount++;

        // Any tap restores normal time scale if it had been changed.
        if (Time.timeScale != 1) { Time.timeScale = 1; }
        Destroy(gameObject);
    }
}
