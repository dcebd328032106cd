// Stand-in for the Google Mobile Ads SDK's banner size; src/GoogleMobileAds/Common/IBannerClient
// names the type only.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
