// Stand-in for the Google Mobile Ads SDK's ad request, made with new AdRequest.Builder().Build().
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
