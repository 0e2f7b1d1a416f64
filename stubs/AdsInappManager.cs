// Stand-in for the ad and in-app service (not the service): each call prints what it would show.
// No ad is served, nothing is bought or granted.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
    public void showBannerAd() { Debug.Log("Ads: banner shown"); }
    public void hideBannerAd() { Debug.Log("Ads: banner hidden"); }
    public void showInterstitialAd() { Debug.Log("Ads: interstitial shown"); }
    public void showMoreApps() { Debug.Log("Ads: more games page shown"); }
    public void ShowPrivacyPolicy() { Debug.Log("Ads: privacy policy shown"); }
    public void showRateUs() { Debug.Log("Ads: rate us page shown"); }
}
