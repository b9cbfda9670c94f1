// Stand-in for the Google Mobile Ads SDK's MobileAds: initialising needs nothing here.
namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId) { }
    }
}
