// Stand-in for the scene-fade package (not the package): it loads the scene; the fade is drawing,
// which the stand-in skips.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    public static void Fade(string scene, Color col, float multiplier)
    {
        SceneManager.LoadSceneAsync(scene);
    }
}
