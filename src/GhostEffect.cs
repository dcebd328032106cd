using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen flash on entering fire mode: the Image on this object jumps to FlashAlpha and fades
/// back to clear.
/// </summary>
public class GhostEffect : MonoBehaviour
{
    public float FlashAlpha = 1f;

    private Image mImage;
    private bool mFading = false;

    void Start()
    {
        mImage = GetComponent<Image>();
        // Clear at first, unless a flash already began before Start.
        if (!mFading)
        {
            SetAlpha(0);
        }
    }

    public void StartEffect()
    {
        if (mImage == null)
        {
            mImage = GetComponent<Image>();
        }
        SetAlpha(FlashAlpha);
        mFading = true;
    }

    void Update()
    {
        if (mFading)
        {
            // A tenth of the rest per frame; below 0.05 it is cleared, so the Lerp does not chase
            // 0 forever.
            float __Alpha = Mathf.Lerp(mImage.color.a, 0, 0.1f);
            if (__Alpha < 0.05f)
            {
                __Alpha = 0;
                mFading = false;
            }
            SetAlpha(__Alpha);
        }
    }

    private void SetAlpha(float _Alpha)
    {
        Color __Color = mImage.color;
        __Color.a = _Alpha;
        mImage.color = __Color;
    }
}
