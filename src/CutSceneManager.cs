/*
 * Plays the opening car cutscene, or skips it, and then hands control to the first-person player.
 * Start either plays the car animation with its engine audio and waits in WaitForCutScene, or
 * hides the car and goes straight to MainPlayerActivation. A skip request only sets skipAnim, and
 * Update acts on it by stopping all coroutines and the animation before starting
 * MainPlayerActivation. That coroutine fades a canvas and swaps the car camera for the player. It
 * then enables the UI and minimap, clears GameManager.isCutscene, and starts the tutorial and the
 * music change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneManager : MonoBehaviour
{
    public GameObject cutscene;
    public GameObject car;
    [SerializeField]
    private Animation carAnim;
    public GameObject forFading;
    public GameObject mainCanvas;
    private bool soundPitch;
    public bool skipAnim;
    public GameObject DialogueText;


    // Start is called before the first frame update
    void Start()
    {
        skipAnim = false;
        if (GetComponent<GameManager>().isCutscene)
        {
            // Player input stays off until MainPlayerActivation re-enables FPSController.
            GetComponent<FPSController>().enabled = false;
            soundPitch = false;
            car.GetComponent<AudioSource>().enabled = true;
            carAnim = cutscene.GetComponent<Animation>();
            carAnim.CrossFade("CutSceneAnim");
            StartCoroutine(WaitForCutScene());
        }
        else
        {
            car.gameObject.SetActive(false);
            StartCoroutine(MainPlayerActivation());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (skipAnim)
        {
            // The flag is cleared before SkipAnim runs, so one skip request is handled only once.
            skipAnim = false;
            SkipAnim();
        }

        if (GetComponent<GameManager>().isCutscene) // if the cutscene is not yet finish
        {
            DialogueSystem();
            if (soundPitch)
            {
                // Once the clip has ended, the engine pitch drops by 0.01 each frame, so a pitch
                // of 1 reaches 0 after 100 frames.
                car.GetComponent<AudioSource>().pitch -= 0.01f;
                if (car.GetComponent<AudioSource>().pitch <= 0f)
                {
                    soundPitch = false;
                }
            }
        }
    }

    void DialogueSystem()
    {
        DialogueText.SetActive(true);
    }

    void SkipAnim()
    {
        // Stopping all coroutines cancels a pending WaitForCutScene, so it cannot start
        // MainPlayerActivation a second time.
        StopAllCoroutines();
        carAnim.Stop();
        StartCoroutine(MainPlayerActivation());
    }

    IEnumerator WaitForCutScene()
    {
        // Waits for the full clip length, then allows 1.5 s of engine wind-down before the player
        // is activated.
        yield return new WaitForSeconds(carAnim["CutSceneAnim"].length);
        soundPitch = true;
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(MainPlayerActivation());
    }

    public void CutSceneSkip()
    {
        skipAnim = true;
    }

    IEnumerator MainPlayerActivation()
    {
        car.GetComponent<AudioSource>().enabled = false;
        GetComponent<GameManager>().CutSceneEnded();
        forFading.gameObject.SetActive(true);
        forFading.transform.GetChild(0).gameObject.GetComponent<Animation>().CrossFade("CanvasAnim");
        yield return new WaitForSeconds(forFading.transform.GetChild(0).gameObject.GetComponent<Animation>()["CanvasAnim"].length);
        GetComponent<GameManager>().CutSceneEnded();
        // The camera and player swap happens only after the fade clip's length plus 0.2 s, so it
        // takes place behind the fade.
        yield return new WaitForSeconds(0.2f);
        car.transform.Find("Camera").gameObject.SetActive(false);
        GetComponent<FPSController>().fpsPlayer.SetActive(true);
        forFading.SetActive(false);
        mainCanvas.SetActive(true); // activate the main canvas
        GetComponent<GameManager>().MinimapBg.GetComponent<Image>().enabled = true; // activate minimap bgs
        GetComponent<GameManager>().MinimapMask.SetActive(true); // mask
        GetComponent<GameManager>().isCutscene = false;
        GetComponent<GameManager>().isCutsceneEnd = true;
        GetComponent<FPSController>().enabled = true;
        StartCoroutine(WaitForTutorial());
        GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic();
    }

    IEnumerator WaitForTutorial()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<MainGameUIManager>().ShowTutorialOnFirst();
    }
}
