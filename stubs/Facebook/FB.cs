// Stand-in for the Facebook SDK's FB class (sign-in, Graph API, share and invite dialogs). It talks
// to no server: one local user whom the host names, other users that a test adds, and the scores
// they posted live in this class. Every call answers at once (callbacks run before it returns).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Facebook;

public static class FB
{
    private class cStoredUser
    {
        public string ID;
        public string FirstName;
        public string LastName;
        public bool HasScore;
        public long Score;

        public string Name { get { return (FirstName + " " + LastName).Trim(); } }
    }

    private static readonly List<cStoredUser> mUsers = new List<cStoredUser>();
    private static cStoredUser mLocalUser;

    /// <summary>
    /// Share dialogs opened while signed in, one entry a call: link, linkName, linkCaption, picture.
    /// </summary>
    public static readonly List<Dictionary<string, string>> Feeds = new List<Dictionary<string, string>>();

    /// <summary>
    /// Invite dialogs opened while signed in, one entry a call: message, title.
    /// </summary>
    public static readonly List<Dictionary<string, string>> AppRequests = new List<Dictionary<string, string>>();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    /// <summary>
    /// The signed-in user's ID, empty when signed out.
    /// </summary>
    public static string UserId { get { return IsLoggedIn ? mLocalUser.ID : string.Empty; } }

    /// <summary>
    /// For the host and tests: the user whom Login signs in. Without one, Login fails as if cancelled.
    /// </summary>
    public static void SetLocalUser(string _UserID, string _FirstName, string _LastName)
    {
        mLocalUser = FindUser(_UserID) ?? AddStoredUser(_UserID);
        mLocalUser.FirstName = _FirstName;
        mLocalUser.LastName = _LastName;
    }

    /// <summary>
    /// For tests: another user of the app, with a posted score. _Name is the full name.
    /// </summary>
    public static void AddUser(string _UserID, string _Name, long _Score)
    {
        cStoredUser lUser = FindUser(_UserID) ?? AddStoredUser(_UserID);
        lUser.FirstName = _Name;
        lUser.LastName = string.Empty;
        lUser.HasScore = true;
        lUser.Score = _Score;
    }

    /// <summary>
    /// For the host and tests: back to not initialized, signed out, no users, nothing recorded.
    /// </summary>
    public static void Reset()
    {
        IsInitialized = false;
        IsLoggedIn = false;
        mUsers.Clear();
        mLocalUser = null;
        Feeds.Clear();
        AppRequests.Clear();
    }

    public static void Init(InitDelegate _OnInitComplete, HideUnityDelegate _OnHideUnity)
    {
        IsInitialized = true;
        if (_OnInitComplete != null)
            _OnInitComplete();
    }

    /// <summary>
    /// Reports an app start to the service; nothing here keeps it.
    /// </summary>
    public static void ActivateApp()
    {
    }

    public static void Login(string _Scope, FacebookDelegate _Callback)
    {
        FBResult lResult;
        if (!IsInitialized)
            lResult = FBResult.Fail("FB.Init has not been called");
        else if (mLocalUser == null)
            lResult = FBResult.Fail("Login cancelled");
        else
        {
            IsLoggedIn = true;
            lResult = FBResult.Ok(JsonSerializer.Serialize(new Dictionary<string, string> { { "user_id", mLocalUser.ID } }));
        }

        if (_Callback != null)
            _Callback(lResult);
    }

    public static void Logout()
    {
        IsLoggedIn = false;
    }

    /// <summary>
    /// Graph API calls: GET /me (fields id, first_name, last_name, name), GET /{id or me}/picture
    /// (a blank texture, width and height from the query, 128 by default), GET /app/scores (every
    /// user with a score, highest first), POST /me/scores (stores _FormData["score"]). Anything
    /// else, or any call while signed out, answers an error.
    /// </summary>
    public static void API(string _Query, HttpMethod _Method, FacebookDelegate _Callback, Dictionary<string, string> _FormData = null)
    {
        FBResult lResult = Answer(_Query, _Method, _FormData);
        if (_Callback != null)
            _Callback(lResult);
    }

    public static void Feed(string link = "", string linkName = "", string linkCaption = "", string picture = "", FacebookDelegate callback = null)
    {
        FBResult lResult = FBResult.Fail("Not logged in");
        if (IsLoggedIn)
        {
            Feeds.Add(new Dictionary<string, string> {
                { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption }, { "picture", picture } });
            lResult = FBResult.Ok(JsonSerializer.Serialize(new Dictionary<string, string> { { "post_id", mLocalUser.ID + "_" + Feeds.Count } }));
        }

        if (callback != null)
            callback(lResult);
    }

    public static void AppRequest(string message, string title = "")
    {
        if (IsLoggedIn)
            AppRequests.Add(new Dictionary<string, string> { { "message", message }, { "title", title } });
    }

    private static FBResult Answer(string _Query, HttpMethod _Method, Dictionary<string, string> _FormData)
    {
        if (!IsLoggedIn)
            return FBResult.Fail("Not logged in");

        string lPath = _Query;
        int lSchemeEnd = lPath.IndexOf("://");
        if (lSchemeEnd >= 0)
        {
            // A full URL: keep only the path after the host.
            int lHostEnd = lPath.IndexOf('/', lSchemeEnd + 3);
            lPath = lHostEnd >= 0 ? lPath.Substring(lHostEnd) : "/";
        }

        Dictionary<string, string> lParams = new Dictionary<string, string>();
        int lQuestion = lPath.IndexOf('?');
        if (lQuestion >= 0)
        {
            foreach (string lPair in lPath.Substring(lQuestion + 1).Split('&'))
            {
                int lEquals = lPair.IndexOf('=');
                if (lEquals > 0)
                    lParams[lPair.Substring(0, lEquals)] = System.Uri.UnescapeDataString(lPair.Substring(lEquals + 1));
            }
            lPath = lPath.Substring(0, lQuestion);
        }

        string[] lSegments = lPath.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

        if (_Method == HttpMethod.GET && lSegments.Length == 1 && lSegments[0] == "me")
            return Profile(lParams);

        if (_Method == HttpMethod.GET && lSegments.Length == 2 && lSegments[1] == "picture")
            return Picture(lSegments[0], lParams);

        if (_Method == HttpMethod.GET && lSegments.Length == 2 && lSegments[0] == "app" && lSegments[1] == "scores")
            return Scores();

        if (_Method == HttpMethod.POST && lSegments.Length == 2 && lSegments[0] == "me" && lSegments[1] == "scores")
            return PostScore(_FormData);

        return FBResult.Fail("Unknown path: " + _Query);
    }

    private static FBResult Profile(Dictionary<string, string> _Params)
    {
        string lFields;
        if (!_Params.TryGetValue("fields", out lFields))
            lFields = "id,name";

        Dictionary<string, string> lProfile = new Dictionary<string, string>();
        foreach (string lField in lFields.Split(','))
        {
            switch (lField.Trim())
            {
                case "id": lProfile["id"] = mLocalUser.ID; break;
                case "first_name": lProfile["first_name"] = mLocalUser.FirstName; break;
                case "last_name": lProfile["last_name"] = mLocalUser.LastName; break;
                case "name": lProfile["name"] = mLocalUser.Name; break;
            }
        }
        return FBResult.Ok(JsonSerializer.Serialize(lProfile));
    }

    private static FBResult Picture(string _UserID, Dictionary<string, string> _Params)
    {
        if (_UserID != "me" && FindUser(_UserID) == null)
            return FBResult.Fail("Unknown user: " + _UserID);

        return new FBResult(string.Empty, null, new Texture2D(SizeParam(_Params, "width"), SizeParam(_Params, "height")));
    }

    private static int SizeParam(Dictionary<string, string> _Params, string _Name)
    {
        string lValue;
        int lSize;
        if (_Params.TryGetValue(_Name, out lValue) && int.TryParse(lValue, out lSize) && lSize > 0)
            return lSize;
        return 128;
    }

    private static FBResult Scores()
    {
        // OrderByDescending keeps equal scores in the order the users were added.
        var lData = mUsers.Where(u => u.HasScore).OrderByDescending(u => u.Score)
            .Select(u => new { score = u.Score, user = new { name = u.Name, id = u.ID } }).ToList();
        return FBResult.Ok(JsonSerializer.Serialize(new { data = lData }));
    }

    private static FBResult PostScore(Dictionary<string, string> _FormData)
    {
        string lValue;
        long lScore;
        if (_FormData == null || !_FormData.TryGetValue("score", out lValue) || !long.TryParse(lValue, out lScore))
            return FBResult.Fail("Missing or bad score");

        mLocalUser.HasScore = true;
        mLocalUser.Score = lScore;
        return FBResult.Ok(JsonSerializer.Serialize(new { success = true }));
    }

    private static cStoredUser FindUser(string _UserID)
    {
        return mUsers.FirstOrDefault(u => u.ID == _UserID);
    }

    private static cStoredUser AddStoredUser(string _UserID)
    {
        cStoredUser lUser = new cStoredUser { ID = _UserID, FirstName = string.Empty, LastName = string.Empty };
        mUsers.Add(lUser);
        return lUser;
    }
}
