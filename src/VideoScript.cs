/*
 * Keeps a static Instance, starts Unity Ads initialization and loads a Google Mobile Ads
 * interstitial into GoogleAds when the scene starts.
 */
using UnityEngine;


public class VideoScript : MonoBehaviour
{
    public static bool TestMode = false;
    public static VideoScript Instance;

    public static string UnityAdsID = "YOUR_UNITY_ADS_GAME_ID";

    public GoogleMobileAds.Api.InterstitialAd GoogleAds;


    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        RequestInterstitial();
    }

    void Update()
    {
        // This runs every frame, but Initialize is only called while Unity Ads reports it is not
        // initialized; the two-second wait only delays the end of each coroutine.
        StartCoroutine(InitializeAds());
    }


    System.Collections.IEnumerator InitializeAds()
    {
        if (!UnityEngine.Advertisements.Advertisement.isInitialized)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(UnityAdsID, TestMode);
        }

        yield return new WaitForSeconds(2);
    }




    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        // Create an interstitial.
        GoogleAds = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

        // Load an interstitial ad.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder()
            .Build();

        // Loading starts right away, and GoogleAds keeps the interstitial object for other code to
        // use.
        this.GoogleAds.LoadAd(request);
    }


    

}
