// Stand-in for the AdMob plug-in (Google Mobile Ads for Unity): only what AdBanner calls.
// It loads and shows no ad: showing an interstitial writes one line to the console.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void Show()
        {
            Console.WriteLine("AdMob: interstitial " + adUnitId + " shown");
        }
    }
}
