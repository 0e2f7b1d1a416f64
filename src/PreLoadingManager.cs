/*
 * Spins a loading icon while a fixed five-second timer runs, then fades to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreLoadingManager : MonoBehaviour
{
    public GameObject loadingImage;
    float angle;

    // Use this for initialization
    void Start()
    {
        angle = 10;
        StartCoroutine(WaitForLoading());
    }

    // Update is called once per frame
    void Update()
    {
        // Adds 10 degrees per frame, so spin speed follows the frame rate: at 60 fps the icon
        // turns 600 degrees a second.
        angle = angle + 10;
        loadingImage.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, angle);
    }

    IEnumerator WaitForLoading()
    {
        yield return new WaitForSeconds(5f);
        Initiate.Fade("MainMenu", Color.black, 1f);
    }
}
