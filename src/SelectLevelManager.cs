using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class which handles select level Levels scenario
/// </summary>
public class SelectLevelManager : MonoBehaviour
{

    /// <summary>
    /// Element i is the lock overlay for level i + 1, as set in CheckLocks.
    /// </summary>
    public GameObject[] levelLocks;

    private void Start()
    {
        CheckLocks();
    }

    /// <summary>
    /// Select level button pressed metjod
    /// </summary>
    /// <param name="levelNum">Level number of clicked button</param>
    public void SelectLevelClicked(int levelNum)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().LevelplaySound();
        // GetInt returns 0 for a missing key, so a level with no saved flag counts as unlocked.
        if (PlayerPrefs.GetInt("Level" + levelNum + "Locked") == 0)
        {
            // Saved and flushed before the fade starts, so the choice outlives this scene.
            PlayerPrefs.SetInt("LevelSelected", levelNum);
            PlayerPrefs.Save();
            Initiate.Fade("Loading", Color.black, 1.0f);

        }
        else
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Level Locked";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Complete previous level to unlock";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        }

        // Runs on both branches, so the ad also shows after the locked-level popup.
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
    }

    /// <summary>
    /// Back button pressed method
    /// </summary>
    public void BackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Initiate.Fade("MainMenu", Color.black, 1.0f);
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
    }

    /// <summary>
    /// Method which checks for locked levels to make the block for respective lock
    /// </summary>
    private void CheckLocks()
    {
        for (int i = 0; i < levelLocks.Length; i++)
        {
            // Level numbers start at 1, so index 0 reads Level1Locked.
            if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 0)
            {
                levelLocks[i].SetActive(false);
            }
            else
            {
                levelLocks[i].SetActive(true);
            }
        }
    }
}
