/*
 * Turns a detached child sprite into a falling physics piece, then fades it out and puts it back.
 * Start records the object's parent and local transform and turns its colliders off. While the
 * piece is idle, every frame queues a delayed check. Once the object has no parent, the check adds
 * a Rigidbody2D that carries the player's velocity and turns the colliders on. Three seconds later
 * the sprite fades, and when it is nearly invisible the object is reattached, reset and
 * deactivated; Reload performs the same reset on demand.
 */
using UnityEngine;
using System.Collections;

public class cRigidDestroyer : MonoBehaviour
{
    /// <summary>
    /// True from the moment the rigidbody is added until the reset; it separates falling-and-fading
    /// from waiting.
    /// </summary>
    bool OperationStarted = false;
    float OperationStartTime = 0;
    SpriteRenderer mSpriteRenderer;
    BoxCollider2D mBoxCollider2D;
    CircleCollider2D mCircleCollider2D;

    Transform MyParent;
    Vector3 MyPosition;
    Quaternion MyRotation;
    Vector3 MyScale;

    void Start()
    {
        OperationStarted = false;
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        mBoxCollider2D = GetComponent<BoxCollider2D>();
        mCircleCollider2D = GetComponent<CircleCollider2D>();
        if (mBoxCollider2D != null)
        {
            mBoxCollider2D.enabled = false;
        }
        if (mCircleCollider2D != null)
        {
            mCircleCollider2D.enabled = false;
        }


        // The parent and local values captured here are what both resets restore, so they describe
        // the object as first placed.
        MyParent = transform.parent;
        MyPosition = transform.localPosition;
        MyRotation = transform.localRotation;
        MyScale = transform.localScale;

    }
    public void Reload()
    {
        // The whole reset is skipped when the object has no SpriteRenderer.
        if(mSpriteRenderer != null)
        {
            Color color = mSpriteRenderer.color;
            color.a = 1;
            mSpriteRenderer.color = color;


            // The parent is restored before the local values, because SetParent keeps the world
            // position by default and would otherwise leave different local values.
            transform.SetParent(MyParent);
            transform.localPosition = MyPosition;
            transform.localRotation = MyRotation;
            transform.localScale = MyScale;

            OperationStarted = false;

            // Removing the rigidbody and disabling the colliders returns the object to the state
            // Start left it in; deactivating it also stops its Update and any coroutines still
            // pending.
            Destroy(gameObject.GetComponent<Rigidbody2D>());
            if (mBoxCollider2D != null)
            {
                mBoxCollider2D.enabled = false;
            }
            if (mCircleCollider2D != null)
            {
                mCircleCollider2D.enabled = false;
            }
            transform.gameObject.SetActive(false);
        }
    }
    void Update()
    {

        if (OperationStarted)
        {
            // Fading starts 3 s after the rigidbody was added. Each frame alpha keeps 90 % of its
            // value, so from 1 it drops below 0.01 after 44 frames.
            if (Time.time - OperationStartTime > 3)
            {
                Color color = mSpriteRenderer.color;
                color.a = Mathf.Lerp(color.a, 0, 0.1f);

                mSpriteRenderer.color = color;
                // Alpha is set back to 1 before the object is hidden, so it is fully visible when
                // it is next activated.
                if (mSpriteRenderer.color.a < 0.01)
                {
                    color = mSpriteRenderer.color;
                    color.a = 1;
                    mSpriteRenderer.color = color;

                    transform.SetParent(MyParent);
                    transform.localPosition = MyPosition;
                    transform.localRotation = MyRotation;
                    transform.localScale = MyScale;

                    OperationStarted = false;

                    Destroy(gameObject.GetComponent<Rigidbody2D>());
                    if (mBoxCollider2D != null)
                    {
                        mBoxCollider2D.enabled = false;
                    }
                    if (mCircleCollider2D != null)
                    {
                        mCircleCollider2D.enabled = false;
                    }
                    transform.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // One coroutine is started for every idle frame, so several can be pending at once;
            // the recheck inside lets only the first to finish add a rigidbody.
            StartCoroutine(Update_Coroutine());
        }
    }

    IEnumerator Update_Coroutine()
    {
        // Waits 0.05 s and then for the end of the frame before checking, so the detaching that
        // other code does in the meantime has already happened.
        yield return new WaitForSeconds(0.05f);
        yield return new WaitForEndOfFrame();
        // The piece falls only once it has no parent; while it stays attached to its original
        // parent, every pending check does nothing.
        if (!OperationStarted && transform.parent == null)
        {
            var RigidBody2D = gameObject.AddComponent<Rigidbody2D>();
            RigidBody2D.mass = 50;
            RigidBody2D.gravityScale = 10;
            // The piece starts with the player body's velocity plus a fixed spin, so it keeps
            // moving with the car as it breaks away.
            RigidBody2D.velocity = GameGraph.PlayerController.BodyRigidbody2D.velocity;
            RigidBody2D.angularVelocity = 200;
            RigidBody2D.isKinematic = false;
            if (mBoxCollider2D != null)
            {
                mBoxCollider2D.enabled = true;
            }
            if (mCircleCollider2D != null)
            {
                mCircleCollider2D.enabled = true;
            }

            OperationStarted = true;
            OperationStartTime = Time.time;
        }
    }
}
