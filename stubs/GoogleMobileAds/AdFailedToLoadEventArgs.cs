// Stand-in for the Google Mobile Ads SDK's load-failure event data; src/GoogleMobileAds/Common
// names the type only.
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
    }
}
