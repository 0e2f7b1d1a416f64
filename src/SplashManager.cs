using UnityEngine;

/// <summary>
/// Splash manager class one of the scripts in android project
/// </summary>
public class SplashManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();
        // The string must match LoadScene's name; it runs 6 seconds after Start.
        Invoke("LoadScene", 6);
    }

    /// <summary>
    /// Method which loads the scene with fade
    /// </summary>
    void LoadScene()
    {
        Initiate.Fade("PreLoading", Color.black, 3f);
    }

}
