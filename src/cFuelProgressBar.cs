using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fuel gauge of the run: the Bar child's width follows Progress, and the FuelMeterText child
/// shows the meters to the next can. GameGraph writes both values; this only draws them.
/// </summary>
public class cFuelProgressBar : MonoBehaviour
{
    /// <summary>
    /// 100 when the tank is full; it goes below 0 once the tank is empty, and GameGraph.HasFuel
    /// reads it unclamped.
    /// </summary>
    public float Progress = 100;

    /// <summary>
    /// Meters to the next fuel can; 0 hides the text.
    /// </summary>
    public int NewFuelMeter = 0;

    private RectTransform mBar;
    private float mFullWidth;
    private Text mFuelMeterText;

    void Start()
    {
        mBar = transform.Find("Bar").GetComponent<RectTransform>();
        // The bar's width as laid out is the width of a full tank.
        mFullWidth = mBar.sizeDelta.x;
        mFuelMeterText = transform.Find("FuelMeterText").GetComponent<Text>();
    }

    void Update()
    {
        // An empty tank draws no bar rather than a negative width. E.g. 300 wide at 40 gives 120.
        float _Ratio = Mathf.Clamp01(Progress / 100f);
        mBar.sizeDelta = new Vector2(mFullWidth * _Ratio, mBar.sizeDelta.y);

        if (NewFuelMeter > 0)
        {
            mFuelMeterText.text = NewFuelMeter.ToString() + "m";
            mFuelMeterText.gameObject.SetActive(true);
        }
        else
        {
            mFuelMeterText.gameObject.SetActive(false);
        }
    }
}
