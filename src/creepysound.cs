/*
 * Toggles this object's AudioSource each time a Player-tagged collider enters its trigger: the
 * first entry enables it, the next disables it, and so on.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class creepysound : MonoBehaviour
{
    private bool isSoundPlaying;
    // Start is called before the first frame update
    void Start()
    {
        isSoundPlaying = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (!isSoundPlaying)
            {
                isSoundPlaying = true;
                gameObject.GetComponent<AudioSource>().enabled = true;
            }
            else
            {
                isSoundPlaying = false;
                gameObject.GetComponent<AudioSource>().enabled = false;
            }
        }
    }
}
