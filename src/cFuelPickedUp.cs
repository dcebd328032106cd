/*
 * Fuel pickup: a non-trigger collision plays a sound, loads the fuel tank and sets DestroyNow. The
 * object then rises and fades until it deactivates itself and resets its alpha for reuse. A hit
 * from a BackGroundDestroyer deactivates it at once. While the player has a magnet, it pulls the
 * pickup closer when within 200 units.
 */
using System.Collections;
using UnityEngine;

public class cFuelPickedUp : MonoBehaviour
{
    /// <summary>
    /// Set once per pickup; OnDisable clears it so a reused object starts idle.
    /// </summary>
    public bool DestroyNow;

    /// <summary>
    /// 50 units above the position at pickup.
    /// </summary>
    float TargetY;

    SpriteRenderer mSpriteRenderer;

    // Use this for initialization
    void Start()
    {
        GameObject SpriteObject = transform.GetChild(0).gameObject;
        mSpriteRenderer = SpriteObject.GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        DestroyNow = false;
    }

    void Update()
    {
        if (DestroyNow && gameObject.activeInHierarchy)
        {
            // A new coroutine starts every frame while DestroyNow is set. Each one waits 0.05
            // seconds and a frame end, then does a single rise-and-fade step, so the steps run
            // staggered.
            StartCoroutine(Update_Coroutine());
        }

        if (GameGraph.PlayerController.HasMagnet)
        {
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(GameGraph.PlayerController.transform.position.x, GameGraph.PlayerController.transform.position.y)) < 200 && !DestroyNow)
            {
                Vector3 pulledPosition = Vector3.Lerp(transform.position, GameGraph.PlayerController.transform.position, 0.1f);
                transform.position = new Vector3(pulledPosition.x, pulledPosition.y, transform.position.z);
            }
        }
    }

    IEnumerator Update_Coroutine()
    {
        yield return new WaitForSeconds(0.05f); // Bu hareket algoritması içerisindeki tutarsızlıktan kaynaklı olarak eklendi.

        yield return new WaitForEndOfFrame();

        // Seçilen şeyleri yukarı kaydır.
        Vector3 __CurrentPosition = transform.position;
        // Each step closes deltaTime*3 of the gap: at 60 fps that is 5% toward TargetY, and
        // likewise toward zero alpha.
        __CurrentPosition.y = Mathf.Lerp(__CurrentPosition.y, TargetY, Time.deltaTime * 3);
        transform.position = __CurrentPosition;

        // Rengini değiştir
        Color __Color = mSpriteRenderer.color;
        __Color.a = Mathf.Lerp(mSpriteRenderer.color.a, 0f, Time.deltaTime * 3);
        mSpriteRenderer.color = __Color;

        if (mSpriteRenderer.color.a < 0.01)
        {
            DestroyFuel();
        }
    }

    void DestroyFuel()
    {
        gameObject.SetActive(false);
        // Alpha goes back to 1 after deactivation so the next use of the object is visible.
        Color c = mSpriteRenderer.color;
        c.a = 1;
        mSpriteRenderer.color = c;
    }

    void OnTriggerEnter2D(Collider2D _Collider)
    {
        StartCoroutine(OnTriggerEnter2D_Coroutine(_Collider));
    }

    IEnumerator OnTriggerEnter2D_Coroutine(Collider2D _Collider)
    {
        if (_Collider.gameObject.tag.Equals("BackGroundDestroyer"))
        {
            DestroyFuel();
        }
        else if (!DestroyNow && !_Collider.isTrigger)
        {
            FuelPickedUpSoundController.Instance.Play();

            TargetY = transform.position.y + 50;
            DestroyNow = true;

            GameGraph.LoadFuelTank();
        }

        yield return null;
    }
}
