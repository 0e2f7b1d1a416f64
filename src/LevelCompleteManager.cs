/*
 * Drives the level-complete screen. Start changes the music track, unlocks the level after the one
 * just played and shows ads. The buttons store which level to load before fading to the Loading or
 * MainMenu scene.
 */
using UnityEngine;

public class LevelCompleteManager : MonoBehaviour {
    public GameObject nextButton;
    int currentLevel;

    // Use this for initialization
    void Start () {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
        currentLevel = PlayerPrefs.GetInt ("LevelSelected");
		// currentLevel now holds the next level; with LevelSelected 6 it becomes 7, which has no
		// level, so the next button is hidden and nothing is unlocked.
		currentLevel++;
        if (currentLevel > 6)
        {
            nextButton.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Level" + currentLevel + "Locked", 0);
            PlayerPrefs.Save();
        }
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showBannerAd();
    }

    public void NextButtonClicked() {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        PlayerPrefs.SetInt ("LevelSelected", currentLevel);
		PlayerPrefs.Save ();
        Initiate.Fade("Loading", Color.black, 1.0f);
    }

    public void ReplayButtonClicked() {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Subtracting one undoes the increment made in Start, so replay reloads the level just
        // finished.
        PlayerPrefs.SetInt ("LevelSelected", currentLevel - 1);
		PlayerPrefs.Save ();
        Initiate.Fade("Loading", Color.black, 1.0f);
    }

    public void MenuButtonClicked() {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("MainMenu", Color.black, 1.0f);
    }
}
