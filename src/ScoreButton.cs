/*
 * Drives the Rank button. While the user is logged in to Facebook it keeps their profile picture
 * shown, and on click it fills and opens the friend score screen or starts a Facebook login. A
 * login panel prefab is placed on the Canvas only when the settings record that no Facebook login
 * has ever happened; otherwise Login is called directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreButton : cBaseLanguageRefresher {
    public GameObject FacebookPanel = null;
    public GameObject FacebookImageContainer;
    public Image FacebookImage;
    // Use this for initialization
    void Start () {
        RefreshLanguage();
        FacebookImageContainer = FindObjectOfType<Canvas>().transform.Find("FacebookImage").gameObject;
        FacebookImage = FacebookImageContainer.GetComponent<Image>();
    }
    public override void RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Rank");
    }
    // Update is called once per frame
    public void Update () {
        if (FB.IsLoggedIn)
        {
            // The sprite is built once, on the first frame a profile image is ready and no sprite
            // has been set yet.
            if (FacebookManager.Instance.ProfileImage != null && FacebookImage.sprite == null)
            {
                // Takes a 128 by 128 region from the texture's lower-left corner, with the pivot
                // at that corner.
                FacebookImage.sprite = Sprite.Create(FacebookManager.Instance.ProfileImage, new Rect(0, 0, 128, 128), new Vector2());
                FacebookImageContainer.SetActive(true);
            }
        }
        else
        {
            FacebookImageContainer.SetActive(false);
        }
	}
    public void OnClick()
    {
        if (FB.IsLoggedIn)
        {
            List<nEntities.cGhostDriver_FriendScoreEntity> FriendScores = new List<nEntities.cGhostDriver_FriendScoreEntity>();

            for (var i = 0; i < FacebookManager.Instance.FBFullList.Count; i++)
            {
                nEntities.cGhostDriver_FriendScoreEntity FriendScoreEntity = new nEntities.cGhostDriver_FriendScoreEntity();
                // Every entry is tagged with car 1 and ground 1; only the user ID, name and score
                // come from the friend list.
                FriendScoreEntity.CarID = 1;
                FriendScoreEntity.GroundID = 1;
                FriendScoreEntity.FBUserID = FacebookManager.Instance.FBFullList[i].UserID;
                FriendScoreEntity.FBUserName = FacebookManager.Instance.FBFullList[i].Name;
                FriendScoreEntity.ScoreMeter = FacebookManager.Instance.FBFullList[i].Score;
                FriendScores.Add(FriendScoreEntity);
            }
            FacebokScoreScreen.Instance.Scores = FriendScores;



            FacebokScoreScreen.Instance.Show();
        }
        else
        {
            if(!GameGraph.Setting.FacebookAnyLogined)
            {
                GameObject FacebokLoginPanelClone = (GameObject)Instantiate(FacebookPanel);
                FacebokLoginPanelClone.transform.SetParent(FindObjectOfType<Canvas>().gameObject.transform);
                RectTransform FacebookPanelRect = FacebokLoginPanelClone.GetComponent<RectTransform>();

               
                // Reset after parenting so the panel appears at normal size at the Canvas centre.
                FacebookPanelRect.localScale = new Vector3(1, 1, 1);
                FacebookPanelRect.localPosition = Vector3.zero;
            }
            else
            {
                FacebookManager.Instance.Login();
            }
        }
    }
}
