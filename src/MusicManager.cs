/*
 * Keeps a single music player alive across scenes. Update restarts the AudioSource whenever it is
 * not playing, so the current song repeats until changeMusic advances currentSong, wrapping to 0
 * after the last entry (with three songs, 2 goes to 0).
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	// Sound Assets..
	public AudioClip[] songs;
	private static MusicManager instance = null;
	public int currentSong  = 0;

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
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
		
	// Update is called once per frame
	void Update () {
		if (!GetComponent<AudioSource>().isPlaying) {
			// The modulo keeps currentSong inside songs even when the index has been set past the
			// end of the array.
			currentSong = currentSong % songs.Length;
			GetComponent<AudioSource> ().clip = songs [currentSong];
            GetComponent<AudioSource>().Play ();
		}
	}
	void OnDestroy(){
		if (instance == this)
		{
			instance = null;
		}
	}
	public void pauseMusic() {
		gameObject.GetComponent<AudioSource>().enabled = false;
	}

	public void resumeMusic() {
		gameObject.GetComponent<AudioSource>().enabled = true;
	}
	public void changeMusic(){
		GetComponent<AudioSource>().Stop();
		if (currentSong < (songs.Length-1)) {
			currentSong = currentSong + 1;
		} else {
			currentSong = 0;
		}
		GetComponent<AudioSource> ().clip = songs [currentSong];
		GetComponent<AudioSource>().Play ();
	}
    /// <summary>
    /// StopWatchSound and backgroundSound play fixed entries without changing currentSong, so the
    /// next changeMusic steps on from the previous index.
    /// </summary>
    public void StopWatchSound()
    {
        GetComponent<AudioSource>().clip = songs[1];
        GetComponent<AudioSource>().Play();
    }
    public void backgroundSound()
    {
        GetComponent<AudioSource>().clip = songs[0];
        GetComponent<AudioSource>().Play();
    }
}
