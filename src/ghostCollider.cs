/*
 * Trigger zones react when an object named "Car" enters: a zone named "ForGhost" shows the car's
 * "Ghost" child and hides it again 2.6 seconds later, while a zone named "ForGirl" hides the car's
 * "girl" child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ghostCollider : MonoBehaviour {

    void OnTriggerEnter(Collider col) {
        Debug.Log(col.gameObject.name);
        if (col.gameObject.name == "Car" && this.gameObject.name == "ForGhost") {
            col.gameObject.transform.Find("Ghost").gameObject.SetActive(true);
            StartCoroutine(WaitForGhostDisable(col));
        }

        if (col.gameObject.name == "Car" && this.gameObject.name == "ForGirl")
        {
            col.gameObject.transform.Find("girl").gameObject.SetActive(false);
        }
       

    }
    IEnumerator WaitForGhostDisable(Collider col) {
        yield return new WaitForSeconds(2.6f);
        col.gameObject.transform.Find("Ghost").gameObject.SetActive(false);
    }
}
