/*
 * Trigger script for the level's "girl" and "ghost" objects. Start caches the GameManager and
 * FPSController found on the object named "GameManager" and copies its currentLevel, which
 * GameManager's Awake has already read. On any trigger entry it plays soundsFX[1] through the
 * player's OtherSounds source. When the Player touches the girl, it hides her and shows the next
 * object: the parent's second child in level 1, and gm.lvlobjs[currentLevel-1] in levels 2 to 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class levelobjs : MonoBehaviour {

	private GameManager gm;
	private int currentLevel;
	private GameObject checkpoints;
	private bool isLevel6;
    private FPSController fpsc;

	void Start () {
		
        isLevel6 = false;
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        fpsc = GameObject.Find("GameManager").GetComponent<FPSController>();
        currentLevel = gm.currentLevel;
		
	}
	
	void OnTriggerEnter(Collider col){
		Debug.Log ("TRIGGER");
        fpsc.fpsPlayer.transform.Find("OtherSounds").gameObject.GetComponent<AudioSource> ().clip = gm.accessSounds.manageSounds.soundsFX[1];
        // The clip is assigned before any tag check, so any collider entering sets it, and a clip
        // that is already playing is not restarted.
        if (!fpsc.fpsPlayer.transform.Find("OtherSounds").gameObject.GetComponent<AudioSource>().isPlaying)
        {
            fpsc.fpsPlayer.transform.Find("OtherSounds").gameObject.GetComponent<AudioSource>().Play();
        }
        if (currentLevel == 1)
        {
            if (col.gameObject.tag == "Player" && this.gameObject.name == "girl")
            {
                gameObject.GetComponent<BoxCollider>().enabled = false;
                // In level 1 the girl's sibling at index 1 is revealed; GameManager's Awake hid
                // lvlobjs[0] for this level.
                gameObject.transform.parent.GetChild(1).gameObject.SetActive(true);
                gameObject.SetActive(false);
            }
            if (col.gameObject.tag == "Player" && this.gameObject.name == "ghost")
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (currentLevel == 2 || currentLevel == 3 || currentLevel == 4 || currentLevel == 5)
            {
                if (col.gameObject.tag == "Player" && this.gameObject.name == "girl")
                {
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    gameObject.SetActive(false);
                    gm.lvlobjs[currentLevel - 1].SetActive(true);
                }
            }
            else
            {
                if (currentLevel == 6)
                {
                    if (col.gameObject.tag == "Player" && this.gameObject.name == "girl")
                    {
                        gameObject.GetComponent<BoxCollider>().enabled = false;
                        gm.lvlobjs[currentLevel - 1].SetActive(true);
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
	/// <summary>
	/// After two seconds, hides the parent's second child and shows this level's lvlobjs entry.
	/// </summary>
	IEnumerator WaitForFading(){
		yield return new WaitForSeconds (2);
		this.gameObject.transform.parent.transform.GetChild (1).gameObject.SetActive (false);
		gm.lvlobjs[currentLevel-1].SetActive (true);
	}
}
