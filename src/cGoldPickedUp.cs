/*
 * Drives a pooled coin. A collider tagged BackGroundDestroyer deactivates it at once. Any other
 * collider plays a sound, credits Gold once and starts a float-up fade, after which the coin
 * deactivates with its alpha restored for reuse. Before pickup, a player with a magnet pulls coins
 * within 200 units 10% closer each frame.
 */
using System.Collections;
using UnityEngine;
public class cGoldPickedUp : MonoBehaviour
{
    public long Gold;
    bool DestroyNow;
    float TargetY;
    SpriteRenderer mSpriteRenderer;
    // Use this for initialization
    void Start()
    {
        GameObject Coin = transform.GetChild(0).gameObject;
        mSpriteRenderer = Coin.GetComponent<SpriteRenderer>();
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
        // Clears the pickup state so that a reused coin can be collected again.
        DestroyNow = false;
    }
    void Update()
    {
        if (DestroyNow && gameObject.activeInHierarchy)
        {
            // A new coroutine starts every frame while the coin is collected and active; each one
            // waits 0.05 s and then applies one rise-and-fade step.
            StartCoroutine(Update_Coroutine());
        }
        else
        {
            if (GameGraph.PlayerController.HasMagnet)
            {
                if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(GameGraph.PlayerController.transform.position.x, GameGraph.PlayerController.transform.position.y)) < 200 && !DestroyNow)
                {
                    Vector3 _NewPositionLerped = Vector3.Lerp(transform.position, GameGraph.PlayerController.transform.position, 0.1f);
                    transform.position = new Vector3(_NewPositionLerped.x, _NewPositionLerped.y, transform.position.z);
                }
            }
        }
    }
    IEnumerator Update_Coroutine()
    {
        yield return new WaitForSeconds(0.05f);
        yield return new WaitForEndOfFrame();
        Vector3 _CurrentPosition = transform.position;
        // Moves toward TargetY and toward zero alpha by deltaTime * 3 of the remaining gap: at 60
        // fps, that is about 5% per step.
        _CurrentPosition.y = Mathf.Lerp(_CurrentPosition.y, (TargetY), Time.deltaTime * 3);
        transform.position = _CurrentPosition;
        Color c = mSpriteRenderer.color;
        c.a = Mathf.Lerp(mSpriteRenderer.color.a, 0, Time.deltaTime * 3);
        mSpriteRenderer.color = c;
        // Once alpha drops below 0.01, the coin is treated as gone.
        if (mSpriteRenderer.color.a < .01)
        {
            DestroyCoin();
        }
    }
    void DestroyCoin()
    {
        // Alpha goes back to 1 so that the coin is fully visible the next time the pool enables
        // it.
        gameObject.SetActive(false);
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
            DestroyCoin();
        }
        else
        {
            // DestroyNow keeps the same coin from being credited twice.
            if (!DestroyNow)
            {
                GoldPickedUpSoundController.Instance.Play();
                TargetY = transform.position.y + 50;
                DestroyNow = true;
                GameGraph.AddGold_InGame(Gold);

            }
        }
        yield return null;
    }
}
public struct cGoldType
{
    public string GoldName;
    public int GoldCurrency;
    public string Prefab;
    public // Constructor Struct
        cGoldType(string _GoldName, int _GoldCurrency, string _Prefabs)
    {
        GoldName = _GoldName;
        GoldCurrency = _GoldCurrency;
        Prefab = _Prefabs;
    }
}
