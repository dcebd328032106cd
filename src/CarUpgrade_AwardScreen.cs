/*
 * Shows an awards and missions panel. ShowAwards activates it, refreshes its labels and caches the
 * multiplier text, then rebuilds two scrolling lists: one row per entry of AwardManager.AwardList
 * and one per mission string from the current mission. When GameGraph.CurrentMission is null, the
 * mission list instead gets a single all-complete row and the multiplier comes from
 * GameGraph.Setting.MeterMultiply. The panel stores itself in the static Instance during Awake and
 * hides itself in Start until shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CarUpgradeState要素（アワード画面）
/// </summary>
public class CarUpgrade_AwardScreen : cBaseLanguageRefresher
{
    public static CarUpgrade_AwardScreen Instance;
    public GameObject AwardItemPrefab;
    public GameObject MissionItemPrefab;

    /// <summary>
    /// Icons assigned in the editor; AddItem picks one of them for the row's AwardImage according
    /// to the award type.
    /// </summary>
    public Sprite Key;
    public Sprite GhostDriver;
    public Sprite ThornyWheel;
    public Sprite ReplacementFuel;
    public Sprite Gold;

    /// <summary>
    /// Cached by RefreshLanguage and written by FillMission, so RefreshLanguage must run first;
    /// ShowAwards keeps that order, and Start also sets it before the first show.
    /// </summary>
    private Text XText;



    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        this.RefreshLanguage();

        this.gameObject.SetActive(false);
    }

    public override void RefreshLanguage()
    {
        base.transform.FindChild("AwardHeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Awards");
        base.transform.FindChild("MissionHeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Missions");

        // Uses the same null check on CurrentMission as FillMission, so the label shows the
        // Mission text while a mission is active and the Now text otherwise.
        if (GameGraph.CurrentMission != null)
        {
            base.transform.FindChild("MissionText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Mission");
        }
        else
        {
            base.transform.FindChild("MissionText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Now");
        }
        
        XText = base.transform.FindChild("XText").gameObject.GetComponent<Text>();
    }

    

    // Update is called once per frame
    private void Update()
    {
    }

    public void ShowAwards()
    {
        this.gameObject.SetActive(true);
        this.RefreshLanguage();
        this.FillAwards();
        this.FillMission();
    }

    private void FillMission()
    {
        GameObject container =
                this.transform.Find("MissionsView").Find("ScrollContain").gameObject;

        foreach (Transform t in container.transform)
        {
            Destroy(t.gameObject);
        }

        if (GameGraph.CurrentMission != null)
        {
            List<tMissionString> _MissionList = GameGraph.CurrentMission.ControlMission();
            // The shown multiplier is the one the mission sets on completion, formatted by
            // UIUtils.MeterMultiplierFormatter with a trailing X.
            XText.text = UIUtils.MeterMultiplierFormatter(GameGraph.CurrentMission.SetMultiplierOnComplete) +" X";
            for (int i = 0; i < _MissionList.Count; i++)
            {
                // Cycles through five backgrounds: rows 0 to 4 use BackGround1 to BackGround5, and
                // row 5 wraps back to BackGround1.
                int backgroundNumber = (i % 5) + 1;
                this.AddMissionItem(container, "Images/UI/BackGround" + backgroundNumber, _MissionList[i]);
            }
        }
        else
        {
            // With no mission active, the shown multiplier is the setting's current MeterMultiply,
            // and a single row carries the AllMissionsComplate text.
            XText.text = UIUtils.MeterMultiplierFormatter(GameGraph.Setting.MeterMultiply) + " X";
            var item = (GameObject)Instantiate(this.MissionItemPrefab);
            item.transform.SetParent(container.transform, false);

            Sprite sprite = Resources.Load("Images/UI/BackGround1", typeof(Sprite)) as Sprite;
            item.GetComponent<Image>().sprite = sprite;

            item.transform.Find("MissionText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("AllMissionsComplate");
            RefreshLanguage();
        }
    }

    public void AddMissionItem(GameObject _Container, string _ImageResource, tMissionString _Mission)
    {
        var item = (GameObject)Instantiate(this.MissionItemPrefab);
        item.transform.SetParent(_Container.transform, false);

        Sprite sprite = Resources.Load(_ImageResource, typeof(Sprite)) as Sprite;
        item.GetComponent<Image>().sprite = sprite;

        // The row text is whatever the mission string's Info returns; no LanguageManager lookup is
        // done here.
        item.transform.Find("MissionText").gameObject.GetComponent<Text>().text = _Mission.Info();
    }

    private void FillAwards()
    {
        GameObject container =
                this.transform.Find("AwardsView").Find("ScrollContain").gameObject;

        foreach (Transform t in container.transform)
        {
            Destroy(t.gameObject);
        }

        for (int i = 0; i < AwardManager.AwardList.Count; i++)
        {
            int backgroundNumber = (i % 5) + 1;
            this.AddItem(container, "Images/UI/BackGround" + backgroundNumber, AwardManager.AwardList[i]);
        }
    }

    public void AddItem(GameObject _Container, string _ImageResource, cBaseAward _Award)
    {
        var item = (GameObject)Instantiate(this.AwardItemPrefab);
        item.transform.SetParent(_Container.transform, false);

        Sprite sprite = Resources.Load(_ImageResource, typeof(Sprite)) as Sprite;
        item.GetComponent<Image>().sprite = sprite;

        // Award types other than these four leave the prefab's own AwardImage sprite unchanged.
        if (_Award.mAwardType == AwardType.GhostDriver)
        {
            item.transform.Find("AwardImage").gameObject.GetComponent<Image>().sprite = this.GhostDriver;
        }
        else if (_Award.mAwardType == AwardType.Key)
        {
            item.transform.Find("AwardImage").gameObject.GetComponent<Image>().sprite = this.Key;
        }
        else if (_Award.mAwardType == AwardType.ReplacementFuel)
        {
            item.transform.Find("AwardImage").gameObject.GetComponent<Image>().sprite = this.ReplacementFuel;
        }
        else if (_Award.mAwardType == AwardType.ThornyWheel)
        {
            item.transform.Find("AwardImage").gameObject.GetComponent<Image>().sprite = this.ThornyWheel;
        }

        item.transform.Find("AwardName").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue(_Award.AwardID.Name);
        // Shows the Level text followed by the award's level, for example Level 3; the count line
        // below is prefixed with a plus sign.
        item.transform.Find("AwardValue").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Level") + " " + _Award.AwardsEntity.AwardLevel;
        item.transform.Find("AwardCount").gameObject.GetComponent<Text>().text = "+" + _Award.AwardCount();

        // The percent text puts the sign first, so 40 shows as %40, and the same value sizes the
        // bar below.
        int Percent = _Award.GetPercent();
        item.transform.Find("ProgressText").gameObject.GetComponent<Text>().text = "%" + Percent;

        RectTransform progressBar = item.transform.Find("ProgressBar").gameObject.GetComponent<RectTransform>();

        // Dividing by 100f keeps the fraction in floating point, since integer division would give
        // 0 for anything under 100. A Percent of 50 gives a width of 477 * 0.5 = 238.5, and the
        // height stays as in the prefab.
        progressBar.sizeDelta = new Vector2(477 * (Percent / 100f), progressBar.sizeDelta.y);
    }


    /// <summary>
    /// Only hides the panel; the rows stay until the next ShowAwards rebuilds them.
    /// </summary>
    public void Exit()
    {
        this.gameObject.SetActive(false);
    }
}
