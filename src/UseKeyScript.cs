using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The continue prompt on death. With a key, Yes spends it and the run goes on; No, or having no
/// key at all, ends the run. The prompt is the SubPanel child, hidden until Show.
/// </summary>
public class UseKeyScript : MonoBehaviour
{
    private GameObject mSubPanel;

    void Awake()
    {
        // Found and hidden in Awake, so a Show that comes before Start is not hidden again.
        mSubPanel = transform.FindChild("SubPanel").gameObject;
        mSubPanel.SetActive(false);
        GameGraph.KeyWaiting = false;
    }

    /// <summary>
    /// Called by GameGraph.Dead. A second death while the prompt waits is ignored; without a key
    /// the run ends at once.
    /// </summary>
    public void Show()
    {
        if (GameGraph.KeyWaiting)
        {
            return;
        }

        if (GameGraph.Setting.KeyCount > 0)
        {
            GameGraph.KeyWaiting = true;

            Transform __SubPanel = mSubPanel.transform;
            // The header names the cause; an empty tank wins when both flags are set.
            if (GameGraph.OutOfFuel_Dead)
            {
                __SubPanel.FindChild("Panel").FindChild("Text").GetComponent<Text>().text = LanguageManager.GetWordValue("OutOfFuel");
            }
            else
            {
                __SubPanel.FindChild("Panel").FindChild("Text").GetComponent<Text>().text = LanguageManager.GetWordValue("DriverDown");
            }
            // E.g. "Continue ? (3)" with three keys left.
            __SubPanel.FindChild("Text").GetComponent<Text>().text = LanguageManager.GetWordValue("Continue") + " ? (" + GameGraph.Setting.KeyCount + ")";
            __SubPanel.FindChild("No").FindChild("Text").GetComponent<Text>().text = LanguageManager.GetWordValue("No");
            __SubPanel.FindChild("Yes").FindChild("Text").GetComponent<Text>().text = LanguageManager.GetWordValue("Yes");

            mSubPanel.SetActive(true);
        }
        else
        {
            GameGraph.SingleInstance.StartDead();
        }
    }

    /// <summary>
    /// Spends one key, counted in the statistics, and continues the run. Both records are saved at
    /// once, since the run may still end without a save of its own.
    /// </summary>
    public void Yes()
    {
        // A second press after the answer must not end or continue the run again.
        if (!GameGraph.KeyWaiting)
        {
            return;
        }
        ButtonClickSoundController.Instance.Play();
        Hide();

        if (GameGraph.Setting.KeyCount > 0)
        {
            GameGraph.Setting.KeyCount--;
            GameGraph.Setting.Save();

            GameGraph.Statistics.UsedKeyCount++;
            GameGraph.Statistics.Save();

            GameGraph.SingleInstance.UseKeyForContinue();
        }
        else
        {
            GameGraph.SingleInstance.StartDead();
        }
    }

    /// <summary>
    /// Refuses the key: the run ends.
    /// </summary>
    public void No()
    {
        if (!GameGraph.KeyWaiting)
        {
            return;
        }
        ButtonClickSoundController.Instance.Play();
        Hide();

        GameGraph.SingleInstance.StartDead();
    }

    private void Hide()
    {
        mSubPanel.SetActive(false);
        GameGraph.KeyWaiting = false;
    }
}
