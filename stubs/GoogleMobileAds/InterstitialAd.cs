// Stand-in for the Google Mobile Ads SDK's full-screen interstitial: no ad network is reached. A
// requested ad arrives only when a test's own SetLoaded says so; Show then counts the showing and
// the ad is used up.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool mRequested;
        private bool mLoaded;

        public string AdUnitID { get; private set; }

        /// <summary>
        /// How many times an ad was shown.
        /// </summary>
        public int ShowCount { get; private set; }

        public InterstitialAd(string _AdUnitID)
        {
            AdUnitID = _AdUnitID;
        }

        public void LoadAd(AdRequest _Request)
        {
            mRequested = true;
        }

        public bool IsLoaded()
        {
            return mLoaded;
        }

        /// <summary>
        /// Does nothing unless an ad is loaded.
        /// </summary>
        public void Show()
        {
            if (mLoaded)
            {
                mLoaded = false;
                mRequested = false;
                ShowCount++;
            }
        }

        /// <summary>
        /// For tests: the ad asked for by LoadAd arrives. Without a request nothing arrives and
        /// it returns false.
        /// </summary>
        public bool SetLoaded()
        {
            if (mRequested)
                mLoaded = true;
            return mLoaded;
        }
    }
}
