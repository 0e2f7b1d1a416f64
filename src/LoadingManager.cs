/*
 * Two seconds in, loads MainGame asynchronously and shows its progress on a fill-image bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadingManager : MonoBehaviour
{
    public Image loadingBar;
    private float tempFillamount = 0.0f;
    bool isLoading;

    // Update is called once per frame
    void Update()
    {
        if (!isLoading)
        {
            // Set before starting the coroutine so later frames don't launch a second load.
            isLoading = true;
            StartCoroutine(WaitForLoading());
        }
    }

    IEnumerator WaitForLoading()
    {
        yield return new WaitForSeconds(2);
        AsyncOperation operation = SceneManager.LoadSceneAsync("MainGame");

        while (!operation.isDone)
        {
            // Unity reports loading as 0 to 0.9, so dividing rescales it to 0 to 1; a progress of
            // 0.45 gives a half-filled bar.
            tempFillamount = Mathf.Clamp01(operation.progress / 0.9f);
            loadingBar.fillAmount = tempFillamount;
            yield return null;
        }
    }
}
