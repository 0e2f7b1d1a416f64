using UnityEngine;

/// <summary>
/// Sound manager which handles the sounds throughout the android game
/// </summary>
public class SoundManager : MonoBehaviour
{
    static SoundManager instance = null; //singleton
    public AudioClip ButtonSound;
    public AudioClip levelSound;
    public AudioClip clownLaugh;

    /// <summary>
    /// Only the first SoundManager survives scene loads; a later copy, such as one in a reloaded
    /// scene, is destroyed here before its Start runs.
    /// </summary>
    private void Awake()
    {
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Method called when DestroyImmediate called on this script's gameobject
    /// </summary>
    void OnDestroy()
    {
        // Only the kept instance clears the field; destroyed duplicates leave it set.
        if (instance == this) instance = null;
    }

    /// <summary>
    /// Method which sets the button sound to audio clip and plays it
    /// </summary>
    public void playSound()
    {
        // All three sounds share one AudioSource, so each call cuts off whatever clip was playing.
        GetComponent<AudioSource>().clip = ButtonSound;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Method which sets the level sound to the audio clip and plays it
    /// </summary>
    public void LevelplaySound()
    {
        GetComponent<AudioSource>().clip = levelSound;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Method which sets the clown laugh sound to audio clip and and plays it
    /// </summary>
    public void ClownLaughing()
    {
        GetComponent<AudioSource>().clip = clownLaugh;
        GetComponent<AudioSource>().Play();
    }
}
