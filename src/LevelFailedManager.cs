/*
 * Drives the level-failed screen: Start changes the music and shows interstitial and banner ads,
 * and each button plays a click sound before fading to another scene or opening the ads manager's
 * more-apps view.
 */
using UnityEngine;

public class LevelFailedManager : MonoBehaviour {

  // Use this for initialization
  void Start () {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showBannerAd();
    }

    public void ReplayClicked() {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // LevelSelected is not changed here, so it still names the failed level.
        Initiate.Fade("Loading", Color.black, 1.0f);
    }

    public void MenuClicked() {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("MainMenu", Color.black, 1.0f);
    }

    public void MoreGamesClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showMoreApps();
    }
}
