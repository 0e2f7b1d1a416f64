/*
 * Waits two seconds, loads MainGame in the background with activation held back, then switches to
 * it one second after loading reaches its held point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    AsyncOperation GoTonextScene;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadingNextScene());
    }

    IEnumerator LoadingNextScene()
    {
        yield return new WaitForSeconds(2.0f);
        GoTonextScene = SceneManager.LoadSceneAsync("MainGame");
        GoTonextScene.allowSceneActivation = false;
        while (!GoTonextScene.isDone)
        {
            // While activation is disallowed, Unity holds progress at 0.9 and keeps isDone false
            // until activation is allowed.
            if (GoTonextScene.progress == 0.9f)
            {
                yield return new WaitForSeconds(1.0f);
                GoTonextScene.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
