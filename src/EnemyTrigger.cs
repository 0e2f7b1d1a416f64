/*
 * Scripts a ghost that appears when the player touches it, counts as a kill at once, drifts
 * forward and is removed after two seconds. The first Player contact sets once. That flag starts
 * the forward movement in Update and blocks any further triggers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class EnemyTrigger : MonoBehaviour
{
    FPSController fpsc;
    GameManager gm;
    bool once;

    void Start()
    {
        once = false;
        fpsc = GameObject.Find("GameManager").GetComponent<FPSController>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        if (once)
        {
            gameObject.transform.Translate(Vector3.forward * 5f * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !once)
        {
            gm.enemiesKilled++;
            once = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(WaitForDestroy());

        }
    }

    IEnumerator WaitForDestroy()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
