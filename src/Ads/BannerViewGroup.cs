/*
 * Pairs a Google Mobile Ads banner view with a flag recording whether it has loaded.
 */
using GoogleMobileAds.Api;

namespace Ads
{
    public class BannerViewGroup
    {
        public BannerView _bannerView;
        public bool isLoaded;

        public BannerViewGroup(BannerView bannerViwe,bool isLoaded)
        {
            _bannerView = bannerViwe;
            this.isLoaded = isLoaded;
        }

    }
}
