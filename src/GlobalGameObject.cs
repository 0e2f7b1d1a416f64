/*
 * Keeps one persistent object alive across scene loads. On the first run only, it seeds the level
 * lock flags in PlayerPrefs: Level1Locked is 0 and Level2Locked to Level6Locked are 1, where 0
 * means playable, matching the 0 that LevelCompleteManager writes to unlock a level.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour {
    static GlobalGameObject instance = null;

	// Use this for initialization
	void Awake () {
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
	void Start(){
		// If the marker key is present, the defaults were already written, so saved progress is
		// not reset.
		if (PlayerPrefs.HasKey ("settingsDone0005")) {

		} else {

			PlayerPrefs.SetInt ("settingsDone0005", 24179);
			PlayerPrefs.SetInt ("Level1Locked", 0);
			PlayerPrefs.SetInt ("Level2Locked", 1);
			PlayerPrefs.SetInt ("Level3Locked", 1);
			PlayerPrefs.SetInt ("Level4Locked", 1);
			PlayerPrefs.SetInt ("Level5Locked", 1);
			PlayerPrefs.SetInt ("Level6Locked", 1);
			PlayerPrefs.SetInt ("FirstPlay", 0);
			PlayerPrefs.Save ();
		}
		DontDestroyOnLoad (gameObject);
	}


    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
