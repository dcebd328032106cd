// Stand-in for the Google Mobile Ads SDK's native-template-loaded event data;
// src/GoogleMobileAds/Common/IAdLoaderClient names the type only.
namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : System.EventArgs
    {
    }
}
