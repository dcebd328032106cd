/*
 * Keeps a background sprite, loaded from the path GroundFactory gives, behind the main camera and
 * scaled with its zoom. Over each cycle of FlameWatchController's timer, it dims and then restores
 * the sprite's gray tint.
 */
using System;
using UnityEngine;

public class BackgroundController_Level1 : MonoBehaviour
{
    FlameWatchController mFlameWatchController;
    SpriteRenderer mSpriteRenderer;

    // Use this for initialization
    void Start()
    {
        String path = GameGraph.GroundFactory.GetBackgroundSprite();
        Sprite mSprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        mSpriteRenderer.sprite = mSprite;

        mFlameWatchController = FindObjectOfType<FlameWatchController>();
    }

    public void SetColor(float _Color)
    {
        mSpriteRenderer.color = new Color(_Color, _Color, _Color);
    }

    void FixedUpdate()
    {
        // Gives the fraction of the current cycle: with FullTime 10 and 16 seconds since
        // FlameTimer, 6 % 10 / 10 is 0.6.
        float Timer = (Time.time - mFlameWatchController.FlameTimer) % mFlameWatchController.FullTime / mFlameWatchController.FullTime;
        if (Timer >= 0.6 && Timer <= 0.75)
        {
            float Distance = (0.75f - Timer) / 0.15f;

            // From 0.6 to 0.75 the tint falls from 1 to 0.4, for example to 0.7 at 0.675. Between
            // the two windows no tint is set, so the last one holds.
            SetColor(0.4f + (0.6f * Distance));
        }

        if (Timer >= 0.85 && Timer <= 1)
        {
            float Distance = (1 - Timer) / 0.15f;

            // From 0.85 to 1 the tint climbs back from 0.4 to 1.
            SetColor(0.4f + (0.6f - (0.6f * Distance)));
        }

        Vector3 Position = Camera.main.transform.position;
        Position.z = 10000;
        transform.position = Position;

        // An orthographic size of 600 gives a scale of 2.
        float Scale = Camera.main.orthographicSize / 300;
        Vector3 LocalScale = transform.localScale;
        LocalScale.x = Scale;
        LocalScale.y = Scale;
        transform.localScale = LocalScale;
    }
}
