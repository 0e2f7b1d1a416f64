/*
 * Drives the in-game pause, resume, replay, main-menu and tutorial buttons. Pausing and the
 * tutorial freeze play with Time.timeScale 0 and hide or disable parts of play, and each exit path
 * sets timeScale back to 1. The tutorial pages through the children of TutorialPanel and stores
 * completion in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUIManager : MonoBehaviour
{
    public Image HealthBar;
    public GameObject PauseContainer;
    bool isPaused;
    public Transform TutorialPanel;
    /// <summary>
    /// Index of the tutorial page currently shown.
    /// </summary>
    int next = 0;
    // Start is called before the first frame update
    void Start()
    {
        isPaused = false;       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PauseButtonClicked()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        PauseContainer.SetActive(true);
        GetComponent<GameManager>().MinimapBg.SetActive(false);
        GetComponent<GameManager>().MinimapMask.SetActive(false);
        // Freezes scaled time, so physics and time-based movement stop until resume sets it back
        // to 1.
        Time.timeScale = 0;
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();

    }

    public void ResumeButtonClicked()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Time.timeScale = 1;
        GetComponent<GameManager>().MinimapBg.SetActive(true);
        GetComponent<GameManager>().MinimapMask.SetActive(true);
        PauseContainer.SetActive(false);
        
    }

    public void ReplayButtonClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Restored before fading so that leaving from the pause menu doesn't carry a frozen
        // timeScale into the next scene.
        Time.timeScale = 1;
        Initiate.Fade("Loading", Color.black, 1f);
    }

    public void MainMenuButtonClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Time.timeScale = 1;
        Initiate.Fade("MainMenu", Color.black, 1f);
    }

    public void TutorialNextButtonPressed()
    {
        next++;
        // With three pages, the first two presses show pages 1 and 2; the third press makes next 3
        // and closes the tutorial.
        if(next < TutorialPanel.childCount)
        {
            foreach (Transform child in TutorialPanel)
            {
                child.gameObject.SetActive(false);
            }
            TutorialPanel.transform.GetChild(next).gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefs.Save();
            GetComponent<FPSController>().enabled = true;
            TutorialPanel.gameObject.SetActive(false);
            Time.timeScale = 1;

        }
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

    }

    public void ShowTutorialOnFirst()
    {
        // GetInt returns 0 when the key is missing, so the tutorial shows until the final Next
        // press stores 1.
        if(PlayerPrefs.GetInt("FirstPlay") == 0)
        {
            GetComponent<FPSController>().enabled = false;
            Time.timeScale = 0;
            TutorialPanel.gameObject.SetActive(true);
        }
    }
}
