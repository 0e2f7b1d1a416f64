/*
 * Runs one gameplay level, chosen by the PlayerPrefs key "LevelSelected". Awake reads that level
 * and counts the enemies under Enemies[currentLevel-1], then either starts the level 1 cutscene or
 * switches on the matching "LevelN" object, the player, the canvas and the minimap. Start moves
 * the player to that level's SpawnPoint, picks up its Checkpoints and gathers its Ghost1/Ghost2
 * children into enemiesList. Update counts down the attack timer once TimerForAttacking sets
 * timerStarted, and starts LevelComplete when enemiesKilled reaches noOfEnemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public AccessSounds accessSounds;
	public FPSGun m_fpsgun;
	GameObject fpsPlayer;
    public int currentLevel;
	public GameObject Levels;
	public GameObject checkpoints;
    public bool isCutscene;
    public bool isCutsceneEnd;
    public GameObject canvas;
    public GameObject MinimapBg;
    public GameObject MinimapMask;

	public GameObject[] Enemies;
	public int noOfEnemies;
	public int enemiesKilled;
    public List<GameObject> enemiesList = new List<GameObject>();
    public GameObject[] lvlobjs;
    public bool deathOnce;
    bool levelCompleted;

    public bool timerStarted;
    public bool timerEndAttack;
    public int secs;

	void Awake(){
        Application.targetFrameRate = 60;
        currentLevel   = PlayerPrefs.GetInt("LevelSelected");
        fpsPlayer      = GetComponent<FPSController> ().fpsPlayer;

	    // Levels are numbered from 1 but the array from 0, so level 3 counts the children of
	    // Enemies[2], and each child of that object counts as one enemy.
	    noOfEnemies    = Enemies[currentLevel-1].transform.childCount;

        if (currentLevel == 1)
        {
            // Level 1 starts with one kill already counted, so it completes after one fewer kill
            // than it has enemy children.
            enemiesKilled++;
            Levels.transform.Find("CutScene").gameObject.SetActive(true);
            isCutscene = true;

            GetComponent<CutSceneManager>().enabled = true;
            lvlobjs[0].SetActive(false);
        }
        else
        {
            isCutscene = false;
            GetComponent<CutSceneManager>().enabled = false;
            fpsPlayer.SetActive(true);
            canvas.SetActive(true);
            MinimapBg.GetComponent<Image>().enabled = true;
            MinimapMask.SetActive(true);
            Levels.transform.Find("Level" + currentLevel).gameObject.SetActive(true);
            // Only levels without the cutscene switch the music track on load.
            GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
        }
	}
	// Use this for initialization
	void Start () {
        timer = 15f;
        secs = 0;
        if (currentLevel != 1)
        {
            fpsPlayer.transform.position = Levels.transform.Find("Level" + currentLevel).Find("SpawnPoint").transform.position;
        }

        // This uses the child at index currentLevel of Levels rather than a name lookup, so the
        // order of Levels' children must line up with the level numbers.
        checkpoints = Levels.transform.GetChild(currentLevel).transform.Find("Checkpoints").gameObject;

        for (int i = 0; i < Enemies[currentLevel - 1].transform.childCount;i++){
            if (Enemies[currentLevel - 1].transform.GetChild(i).name == "Ghost1" || Enemies[currentLevel - 1].transform.GetChild(i).name == "Ghost2")
            {
                enemiesList.Add(Enemies[currentLevel - 1].transform.GetChild(i).gameObject);
            }
        }
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().hideBannerAd();
    }
	
	// Update is called once per frame
    float timer;
	void Update () {
        if (timerStarted == true) {
            // With timer starting at 15, secs = (int)(timer % 60) truncates, so it reaches 0 once
            // less than one second remains, about 14 seconds in; timerEndAttack then stays true.
            timer -= Time.deltaTime;
            secs = (int)(timer % 60f);
            if (secs <= 0) {
                timerStarted = false;
                timerEndAttack = true;
            }
        }
        // Every enemy of the level is counted: LevelComplete starts once.
        if (enemiesKilled >= noOfEnemies && !levelCompleted)
        {
            levelCompleted = true;
            StartCoroutine(LevelComplete());
        }
	}
    public void CutSceneEnded()
    {
        Levels.transform.Find("CutScene").gameObject.SetActive(false);

        Levels.transform.Find("Level1").gameObject.SetActive(true);
        fpsPlayer.transform.position = Levels.transform.Find("Level1").Find("SpawnPoint").transform.position;
    }
    public IEnumerator LevelComplete(){
		Debug.Log ("LEVEL COMPLETE");
        yield return new WaitForSeconds(2f);
        Initiate.Fade("LevelComplete", Color.black, 1.0f);
    }

	public IEnumerator LevelFailed(){
		Debug.Log ("LEVEL FAILED");
		yield return new WaitForSeconds(3f);
        Initiate.Fade("LevelFailed", Color.black, 1.0f);
    }
    /// <summary>
    /// These nested serializable holders make the clip arrays editable in the Inspector under
    /// accessSounds; levelobjs plays soundsFX[1] from here.
    /// </summary>
    [System.Serializable]
    public class AccessSounds
    {
        public DifferentSounds manageSounds;
    }
    [System.Serializable]
    public class DifferentSounds
    {
        public AudioClip[] soundsFX;
        public AudioClip[] playerHurtFX;
    }

    public void TimerForAttacking() {
        timerStarted = true;
    }
}
