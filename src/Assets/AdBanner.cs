/*
 * Shows an interstitial ad unless a Login object is found with noAds set; with no Login, the ad
 * shows.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdBanner : MonoBehaviour
{
    public void ShowInter()
    {
        Login login = FindObjectOfType<Login>();
        if (login == null || !login.noAds)
        {
            InterstitialAd interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
            interstitial.Show();
        }
    }
}
