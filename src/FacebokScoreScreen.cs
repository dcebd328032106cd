/*
 * Shows a Facebook score panel. Show opens it only while FB.IsLoggedIn holds, then sets the
 * localized labels and header, fills in the player's picture and name, and builds one row for each
 * entry in Scores. Friend pictures are looked up by user ID in
 * FacebookManager.Instance.FBFullList. Share, invite and logout are passed on to FacebookManager.
 * Start hides the panel until Show is called.
 */
using nEntities;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FacebokScoreScreen : cBaseLanguageRefresher
{
    /// <summary>
    /// Set in Awake and set to null in OnDestroy.
    /// </summary>
    public static FacebokScoreScreen Instance;

    public GameObject FirendScoreItemPrefab;
    /// <summary>
    /// Not filled here. Rows are rebuilt from it, in list order, each time Show runs.
    /// </summary>
    public List<cGhostDriver_FriendScoreEntity> Scores;

    private GameObject FacebookPanel;
    private GameObject FacebookProfileImage;
    private GameObject FacebookName;
    public Text mHeaderText;

    void  Awake()
    {
        Instance = this;
    }
    void OnDestroy() {
        Instance = null;
    }

    public bool IsShowing
    {
        get { return gameObject.activeSelf; }
    }

    public override void RefreshLanguage()
    {
        transform.Find("FacebookPanel").Find("InviteButton").Find("Text").gameObject.GetComponent<Text>().text =
            LanguageManager.GetWordValue("FBInviteButtonText");
        transform.Find("FacebookPanel").Find("ShareButton").Find("Text").gameObject.GetComponent<Text>().text =
            LanguageManager.GetWordValue("FBShareButtonText");
        transform.Find("FacebookPanel").Find("LogoutButton").Find("Text").gameObject.GetComponent<Text>().text =
            LanguageManager.GetWordValue("FBLogoutText");
        transform.Find("FacebookPanel").Find("BackButton").Find("Text").gameObject.GetComponent<Text>().text =
            LanguageManager.GetWordValue("Back");

        // Needs a sibling named "GroundSelector" under the same parent, and its selected factory
        // ID must resolve in GroundFactoryGraph.
        GroundSelector_MenuSelectorController menuSelector = transform.parent.FindChild("GroundSelector").GetComponent<GroundSelector_MenuSelectorController>();

        var GroundNameString = LanguageManager.GetWordValue(GroundFactoryGraph.GetFactoryByID(menuSelector.GetSelectedFactoryID()).GroundID.Name);
        // Gives a two-line header: the localized ground name, then the localized "Rank" word.
        mHeaderText.text = GroundNameString + "\n" + LanguageManager.GetWordValue("Rank");
    }

    void  Start()
    {
        // Replaces any inspector value with the child named "HeaderText".
        mHeaderText = transform.Find("HeaderText").gameObject.GetComponent<Text>();
        gameObject.SetActive(false);
    }

    public void  Show()
    {
        // When not logged in, Show does nothing and the panel keeps its current state.
        if (FB.IsLoggedIn)
        {
            gameObject.SetActive(true);

            RefreshLanguage();

            FillPlayerValue();

            FillFirendsScores();
        }
    }

    public void  Hide()
    {
        gameObject.SetActive(false);
    }

    void  FillFirendsScores()
    {
        GameObject ScrollContain = transform.Find("ScoreView").Find("ScrollContain").gameObject;
        
        // destroy previous childs
        foreach (Transform child in ScrollContain.transform)
        {
            // Destroy takes effect at the end of the frame, so the old rows are still children
            // while the new ones are added.
            Object.Destroy(child.gameObject);
        }

        for (int lIterator = 0; lIterator < Scores.Count; lIterator++)
        {
            GameObject _scoreItem = (GameObject)Object.Instantiate(FirendScoreItemPrefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            _scoreItem.transform.SetParent(ScrollContain.transform, false);

            // The rect takes a 128x128 area from the texture's corner, so each texture must be at
            // least that size. new Vector2() puts the pivot at bottom-left. A friend whose picture
            // is not loaded keeps the prefab's image.
            Texture2D _ProfileImage = GetProfileImage(Scores[lIterator].FBUserID);
            if (_ProfileImage != null)
            {
                _scoreItem.transform.Find("FriendImage").gameObject.GetComponent<Image>().sprite = Sprite.Create(_ProfileImage,
                  new Rect(0, 0, 128, 128), new Vector2());
            }

            _scoreItem.transform.Find("FriendName").gameObject.GetComponent<Text>().text = Scores[lIterator].FBUserName;
            // A ScoreMeter of 250 is shown as "250m".
            _scoreItem.transform.Find("FriendScore").gameObject.GetComponent<Text>().text = Scores[lIterator].ScoreMeter + "m";
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose UserID matches, or null when no entry
    /// matches.
    /// </summary>
    public Texture2D GetProfileImage(string _FBUserID)
    {
        for (int lIterator = 0; lIterator < FacebookManager.Instance.FBFullList.Count; lIterator++)
        {
            if (FacebookManager.Instance.FBFullList[lIterator].UserID.Equals(_FBUserID))
            {
                return FacebookManager.Instance.FBFullList[lIterator].ProfileImage;
            }
        }

        return null;
    }

    void  FillPlayerValue()
    {
        // These children are looked up again on every Show.
        FacebookPanel = transform.Find("FacebookPanel").gameObject;
        FacebookProfileImage = FacebookPanel.transform.Find("FacebookProfileImage").gameObject;
        FacebookName = FacebookPanel.transform.Find("Name").gameObject;

        LoadImage();
        Text NameText = FacebookName.GetComponent<Text>();
        NameText.text = FacebookManager.Instance.FBUserName + " " + FacebookManager.Instance.FBUserSurname;
    }

    void  LoadImage()
    {
        // Uses the same 128x128 corner rect as the friend rows, so the player's texture must be at
        // least that size.
        FacebookProfileImage.GetComponent<Image>().sprite = Sprite.Create(FacebookManager.Instance.ProfileImage,
             new Rect(0, 0, 128, 128), new Vector2());
    }

    public void  ShareWithFriends()
    {
        FacebookManager.Instance.ShareWithFriends();
    }

    public void  InviteFriends()
    {
        FacebookManager.Instance.InviteFriends();
    }

    public void  Logout()
    {
        FacebookManager.Instance.Logout();
        // The panel is hidden after logout. Show will not open it again until FB.IsLoggedIn is
        // true.
        Hide();
    }
}
