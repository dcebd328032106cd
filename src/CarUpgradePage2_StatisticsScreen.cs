/*
 * Shows a screen of run totals and records. ShowStatistics activates the panel, refreshes its
 * header and rebuilds a scrolling list with one prefab row per value read from
 * GameGraph.Statistics. The panel stores itself in the static Instance during Awake and hides
 * itself in Start, so callers reach it through Instance and it stays hidden until ShowStatistics
 * runs or after Exit. Each rebuild first destroys the existing rows, so repeated calls do not
 * stack duplicates.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CarUpgradeState要素（ステータス画面）
/// </summary>
public class CarUpgradePage2_StatisticsScreen : cBaseLanguageRefresher
{
    /// <summary>
    /// Set in Awake, so it holds the last instance to wake; callers use it to open the screen even
    /// while the object is inactive.
    /// </summary>
    public static CarUpgradePage2_StatisticsScreen Instance;
    /// <summary>
    /// Row template cloned by AddItem. It needs children named StatisticsImage, StatisticsName and
    /// StatisticsValue with Image and Text components, or the Find calls return null and setting up
    /// the row throws.
    /// </summary>
    public GameObject StatisticItemPrefab;

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        this.RefreshLanguage();

        // The panel is hidden only after the header is set, so the first ShowStatistics opens an
        // already labeled panel; Awake has stored Instance before this runs.
        this.gameObject.SetActive(false);
    }

    public override void RefreshLanguage()
    {
        base.transform.FindChild("HeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Statistics");
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void ShowStatistics()
    {
        this.gameObject.SetActive(true);
        this.RefreshLanguage();
        this.FillStatistics();
    }

    private void FillStatistics()
    {
        GameObject container =
               this.transform.Find("StatisticsView").Find("ScrollContain").gameObject;

        // Unity's Destroy is deferred to the end of the frame, so destroying children while
        // enumerating the transform does not disturb the loop; the old rows still count as
        // children until then.
        foreach (Transform t in container.transform)
        {
            Destroy(t.gameObject);
        }

        // Rows appear in call order. Each pairs an icon resource path, a key passed to
        // LanguageManager.GetWordValue for the label, and the stat value as ToString text; for
        // example, a TakenGold of 1200 shows as 1200 beside the text for TotalTakenGold.
        this.AddItem(container, "Images/UI/Meter2", "TotalScoreMeter", GameGraph.Statistics.ScoreMeter.ToString());
        this.AddItem(container, "Images/UI/Gold", "TotalTakenGold", GameGraph.Statistics.TakenGold.ToString());
        this.AddItem(container, "Images/UI/Car_AirTimeCount", "TotalAirTimeCount", GameGraph.Statistics.TotalAirTimeCount.ToString());
        this.AddItem(container, "Images/UI/Car_BackFlip", "TotalBackFlipCount", GameGraph.Statistics.TotalBackFlipCount.ToString());
        this.AddItem(container, "Images/UI/Car_Flip", "TotalFlipCount", GameGraph.Statistics.TotalFlipCount.ToString());

        this.AddItem(container, "Images/UI/Car_Flip", "MaxFlipSameTime", GameGraph.Statistics.MaxFlipSameTime.ToString());
        this.AddItem(container, "Images/UI/Car_BackFlip", "MaxBackFlipSameTime", GameGraph.Statistics.MaxBackFlipSameTime.ToString());

        this.AddItem(container, "Images/UI/Car_AirGold", "TotalAirPrice", GameGraph.Statistics.TotalAirPrice.ToString());
        this.AddItem(container, "Images/UI/Car_AirGold", "MaxAirPrice", GameGraph.Statistics.MaxAirPrice.ToString());

        this.AddItem(container, "Images/UI/Car_BackFlip", "NoGhostDriverTotalBackFlipCount", GameGraph.Statistics.NoGhostDriverTotalBackFlip.ToString());
        this.AddItem(container, "Images/UI/Car_Flip", "NoGhostDriverTotalFlipCount", GameGraph.Statistics.NoGhostDriverTotalFlipCount.ToString());

        this.AddItem(container, "Images/UI/Car_Flip", "NoGhostDriverMaxFlipSameTime", GameGraph.Statistics.NoGhostDriverMaxFlipCountSameTime.ToString());
        this.AddItem(container, "Images/UI/Car_BackFlip", "NoGhostDriverMaxBackFlipSameTime", GameGraph.Statistics.NoGhostDriverMaxBackFlipCountSameTime.ToString());

        this.AddItem(container, "Images/UI/Car_AirGold", "NoGhostDriverTotalAirPrice", GameGraph.Statistics.NoGhostDriverTotalAirPrice.ToString());
        this.AddItem(container, "Images/UI/Car_AirGold", "NoGhostDriverMaxAirPrice", GameGraph.Statistics.NoGhostDriverMaxAirPrice.ToString());

        this.AddItem(container, "Images/UI/Ghost_Car_BackFlip", "InGhostDriverTotalBackFlipCount", GameGraph.Statistics.InGhostDriverTotalBackFlip.ToString());
        this.AddItem(container, "Images/UI/Ghost_Car_Flip", "InGhostDriverTotalFlipCount", GameGraph.Statistics.InGhostDriverTotalFlipCount.ToString());

        this.AddItem(container, "Images/UI/Ghost_Car_Flip", "InGhostDriverMaxFlipSameTime", GameGraph.Statistics.InGhostDriverMaxFlipCountSameTime.ToString());
        this.AddItem(container, "Images/UI/Ghost_Car_BackFlip", "InGhostDriverMaxBackFlipSameTime", GameGraph.Statistics.InGhostDriverMaxBackFlipCountSameTime.ToString());

        this.AddItem(container, "Images/UI/Ghost_Car_AirGold", "InGhostDriverTotalAirPrice", GameGraph.Statistics.InGhostDriverTotalAirPrice.ToString());
        this.AddItem(container, "Images/UI/Ghost_Car_AirGold", "InGhostDriverMaxAirPrice", GameGraph.Statistics.InGhostDriverMaxAirPrice.ToString());
        this.AddItem(container, "Images/UI/Car_AirTimeMeter", "MaxAirMeter", GameGraph.Statistics.MaxAirMeter.ToString());

        this.AddItem(container, "Images/Fuel/Benzin_bidon3d_175","OutOfFuel_DeadCount",GameGraph.Statistics.OutOfFuel_DeadCount.ToString());
        this.AddItem(container, "Images/Player/head1","NeckFliped_DeadCount",GameGraph.Statistics.NeckFliped_DeadCount.ToString());

        this.AddItem(container, "Images/UI/KeyImage","UsedKeyCount",GameGraph.Statistics.UsedKeyCount.ToString());
    }

    /// <summary>
    /// Clones the row prefab under the container with worldPositionStays false, so the clone keeps
    /// its prefab-local layout instead of being moved to preserve a world position. Resources.Load
    /// with as Sprite yields null when the path is missing or is not a sprite, which leaves the
    /// image empty rather than throwing.
    /// </summary>
    public void AddItem(GameObject _Container, string _ImageResource, string _Name, string _Value)
    {
        var item = (GameObject)Instantiate(this.StatisticItemPrefab);
        item.transform.SetParent(_Container.transform, false);

        Sprite sprite = Resources.Load(_ImageResource, typeof(Sprite)) as Sprite;
        item.transform.Find("StatisticsImage").gameObject.GetComponent<Image>().sprite = sprite;
        item.transform.Find("StatisticsName").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue(_Name);
        item.transform.Find("StatisticsValue").gameObject.GetComponent<Text>().text = _Value;
    }

    /// <summary>
    /// Only hides the panel; the rows stay until the next FillStatistics rebuilds them.
    /// </summary>
    public void Exit()
    {
        this.gameObject.SetActive(false);
    }
}
