/*
 * Shows the girl object five seconds after GameManager reports the cutscene has ended, and removes
 * itself and GirlStart on contact.
 */
using UnityEngine;
using UnityEngine.AI;

public class Level1Girl : MonoBehaviour
{
    public GameObject girl;
    bool once = true;

    // Update is called once per frame
    void Update()
    {
        

        if (GameObject.Find("GameManager").GetComponent<GameManager>().isCutsceneEnd && once )
        {
            // Cleared first so the per-frame check schedules only one Invoke.
            once = false;
            Invoke("GirlActive", 5f);
        }
    }

    void GirlActive()
    {
        girl.SetActive(true);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "GirlStart")
        {
            Destroy(col.gameObject);
            Destroy(gameObject);
        }
    }
}
