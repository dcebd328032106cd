/*
 * Wraps the Facebook SDK for the game: it initializes the SDK once, logs the player in, loads the
 * signed-in player's id, name and picture, builds score lists, and posts new best scores. Awake
 * either starts FB.Init or, if the SDK is already up, activates the app directly; both paths call
 * InitilalizePlayerInfos when logged in. That method fires three independent Graph requests whose
 * callbacks fill the public fields in whatever order responses arrive. InfoFilled is raised at the
 * start and cleared by any failing callback. SetScore posts only scores above LastScore and
 * reloads the lists on success.
 */
using UnityEngine;
using Facebook;
using System.Collections.Generic;
using System;
using nWebGraph;

public class FacebookManager : MonoBehaviour {

	/// <summary>
	/// Set in every Awake, so the most recently awakened manager is the one other scripts reach.
	/// </summary>
	public static FacebookManager Instance;

	public string FBUserID = string.Empty;
	public string FBUserName = string.Empty;
	public string FBUserSurname = string.Empty;
	/// <summary>
	/// Both lists are cleared and rebuilt on each successful InitScores and hold the same cFBUser
	/// objects; the friend list leaves out the signed-in player.
	/// </summary>
	public List<cFBUser> FBFriendList;
	public List<cFBUser> FBFullList;

	public Texture2D ProfileImage;
	/// <summary>
	/// True as soon as loading starts, so it does not mean the requests have finished, only that
	/// none has failed yet.
	/// </summary>
	public bool InfoFilled;

	/// <summary>
	/// Holds the player's own score from the last loaded list and stays unchanged if the player has
	/// no entry; SetScore compares against it.
	/// </summary>
	public int LastScore;

	void Awake() {
		Instance = this;
		FBFriendList = new List<cFBUser> ();
		FBFullList = new List<cFBUser> ();

		// Init runs only once per app run; later instances report activation and load the
		// signed-in player's profile and scores, as InitCallback does.
		if (!FB.IsInitialized) {
			FB.Init (InitCallback, OnHideUnity);
		} else {
			FB.ActivateApp ();
			if (FB.IsLoggedIn) {
				InitilalizePlayerInfos ();
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Passed to FB.Init; mirrors the already-initialized branch of Awake.
	/// </summary>
	private void InitCallback() {
		if (FB.IsInitialized) {
			// The package successfully initialized
			FB.ActivateApp ();
			if (FB.IsLoggedIn) {
				InitilalizePlayerInfos ();
			}
		} else {
			// An error occurred, while the SDK was initializing
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown) {
	}

	public bool IsLoginned { get { return FB.IsLoggedIn; } }

	/// <summary>
	/// When a session already exists the login dialog is skipped and the player's data is reloaded.
	/// </summary>
	public void Login() {
		if (FB.IsLoggedIn) {
			InitilalizePlayerInfos ();
		} else {
			string FBPermissions = "publish_actions, user_about_me, public_profile, email, user_friends";

			FB.Login (FBPermissions, AuthCallback);
		}
	}

	/// <summary>
	/// The result object is ignored and only FB.IsLoggedIn decides, so a cancelled or failed login
	/// does nothing.
	/// </summary>
	private void AuthCallback(FBResult result) {
		if (FB.IsLoggedIn) {
			GameGraph.Setting.FacebookAnyLogined = true;
			GameGraph.Setting.Save ();
			InitilalizePlayerInfos ();
		}
	}

	/// <summary>
	/// Sorts each list in place, highest score first: for each position i, any later entry with a
	/// higher score swaps into i. Example 5,9,7: i=0 gives 9,5,7; i=1 gives 9,7,5. Equal scores
	/// never swap, and lists of zero or one entry skip the loop because Count-1 is at most 0.
	/// </summary>
	public void SortFriendScores() {
		for (int i=0; i<FBFriendList.Count-1; i++) {
			for (int j=i+1; j<FBFriendList.Count; j++) {
				long firstPlayerScore = FBFriendList[i].Score;
				long secondPlayerScore = FBFriendList [j].Score;
				if (secondPlayerScore > firstPlayerScore) {
					cFBUser tempFBUser = FBFriendList [i];
					FBFriendList [i] = FBFriendList [j];
					FBFriendList [j] = tempFBUser;
				}
			}
		}

		for (int i=0; i<FBFullList.Count-1; i++) {
			for (int j=i+1; j<FBFullList.Count; j++) {
				long firstPlayerScore = FBFullList[i].Score;
				long secondPlayerScore = FBFullList [j].Score;
				if (secondPlayerScore > firstPlayerScore) {
					cFBUser tempFBUser = FBFullList [i];
					FBFullList [i] = FBFullList [j];
					FBFullList [j] = tempFBUser;
				}
			}
		}
	}

	public void InitilalizePlayerInfos() {
		InfoFilled = true;
		FBUserID = FB.UserId;
		// query the user's profile picture too
		FB.API (FacebookUtil.GetPictureURL ("me", 128, 128), HttpMethod.GET, SetProfilePicture);
		
		// query the user's first & last name
		FB.API("/me?fields=id,first_name,last_name", HttpMethod.GET, InitPlayerName);

		ReloadScores ();
	}

	public void InitilalizeWebGraph() {
		WebGraph.Initialize ();
	}

	public void ReloadScores() {
		// Answered by InitScores, which rebuilds both lists.
		FB.API ("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, InitScores);
	}

	private void SetProfilePicture(FBResult _Result) {
		if(_Result.Error == null)
		{
			ProfileImage = _Result.Texture;
		}
		else
		{
			InfoFilled = false;
			Debug.Log("Error with Profile Picture");
		}
	}

	/// <summary>
	/// A response without "first_name" or "last_name" throws from the dictionary indexer.
	/// </summary>
	private void InitPlayerName(FBResult _Result) {
		if (_Result.Error == null) {
			Dictionary<string,string> dictionary = FacebookUtil.DeserializeJSONProfile (_Result.Text);
			
			FBUserName = dictionary ["first_name"];
			FBUserSurname = dictionary ["last_name"];
			// WebGraph is started only after the name has been loaded.
			InitilalizeWebGraph ();
		} else {
			InfoFilled = false;
			Debug.Log("Error with Profile Name");
		}
	}

	public void ShareWithFriends() {
		string description = LanguageManager.GetWordValue ("FBShareHeader");

		// No callback is given, so the outcome of the post is not observed.
		FB.Feed (
			linkName : LanguageManager.GetWordValue("FBShareLinkName"),
			link: "https://play.google.com/store/apps/details?id=com.brasaTix.pFireRacing",
			picture: "https://fbcdn-photos-c-a.akamaihd.net/hphotos-ak-xat1/t39.2082-0/p528x396/12624067_210919419251746_352748177_n.jpg",
			linkCaption : description,
			callback : null
			);
	}

	public void InviteFriends() {
		string surfaceText = LanguageManager.GetWordValue ("FBInviteText");

		FB.AppRequest(
			message : LanguageManager.GetWordValue("FBInviteHeader"),
			title : surfaceText
			);
	}
	
	public void Logout() {
		FB.Logout ();
	}

	/// <summary>
	/// Each score entry must be a dictionary with "score" and a "user" dictionary holding "name"
	/// and "id"; any other shape makes the casts throw.
	/// </summary>
	public void InitScores(FBResult _Result) {
		if(_Result.Error == null)
		{
			List<object> scores = FacebookUtil.DeserializeScores(_Result.Text);
			FBFriendList.Clear();
			FBFullList.Clear();
			foreach (object score in scores)
			{
				var entry = (Dictionary<string, object>) score;
				var user = (Dictionary<string, object>) entry["user"];

				string scoreValue = entry["score"].ToString();
				string name = user["name"].ToString();
				string ID = user["id"].ToString();
				// The player's own entry sets LastScore but is kept out of FBFriendList below.
				if(FB.UserId == ID)
					LastScore = Convert.ToInt32(scoreValue);
				
				cFBUser newUser = new cFBUser(ID,name);
				newUser.Score = Convert.ToInt64(scoreValue);
				if(FB.UserId != ID)
					FBFriendList.Add(newUser);
				FBFullList.Add(newUser);

				// The callback captures newUser, so the picture lands on the same object in both
				// lists even after sorting reorders them; one failed request is retried once, and
				// a second failure leaves ProfileImage unset.
				FB.API (FacebookUtil.GetPictureURL(ID, 128, 128), HttpMethod.GET, delegate (FBResult _PictureResult)
				    {
						if(_PictureResult.Error == null)
						{
							newUser.ProfileImage = _PictureResult.Texture;
						}
						else
						{
							FB.API (FacebookUtil.GetPictureURL(ID, 128, 128), HttpMethod.GET, delegate (FBResult _PictureResult2)
							        {
								if(_PictureResult2.Error == null)
								{
									newUser.ProfileImage = _PictureResult2.Texture;
								}
							});
						}
				},null);
			}
			// Runs before the picture requests return; sorting only moves references, so late
			// textures still reach the right users.
			SortFriendScores();
		}
		else
		{
			InfoFilled = false;
			Debug.Log("Error with Profile Name");
		}
	}

	/// <summary>
	/// Posts only when logged in and the new value beats LastScore, e.g. LastScore 1200 and _Meter
	/// 1500 posts "1500". LastScore changes only when the reload after a successful post reaches
	/// InitScores.
	/// </summary>
	public void SetScore(long _Meter) {
		if (FB.IsLoggedIn) {
			if(LastScore < _Meter) {
				var scoreData = new Dictionary<string, string>();
				scoreData["score"] = _Meter.ToString();
				FB.API("/me/scores", HttpMethod.POST, delegate (FBResult _Result)
				   {
						if(_Result.Error == null)
							ReloadScores();
				}, scoreData);
			}
		}
	}
}
