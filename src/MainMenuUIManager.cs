/*
 * Runs the main menu: it shows a banner ad on start, offers a quit popup on Escape, and routes
 * each button through a click sound to a scene change or store action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUIManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showBannerAd();
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back key arrives as Escape, so this also catches the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
            FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();


        }
    }

    public void PlayButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("SelectLevel", Color.black, 1f);
    }

    public void PrivacyPolicyClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Privacy policy, more apps and rate-us are all handed to the ads manager found in the
        // scene.
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().ShowPrivacyPolicy();
    }

    public void MoreGamesClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showMoreApps();
    }

    public void RateUsClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showRateUs();
    }

    
}
