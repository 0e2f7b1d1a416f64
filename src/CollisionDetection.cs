/*
 * Keeps the first checkpoint visible and hurts the player when an attacker touches this object.
 * Each frame it activates the first child of the GameManager's checkpoints object. Each entering
 * collider tagged punch or ghost costs the player health through
 * FPSController.PlayerHealthChecker.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class CollisionDetection : MonoBehaviour
{
    public bool isHit;
    private FPSController fpsc;
    private GameManager gm;
    void Start()
    {
        fpsc = GameObject.Find("GameManager").GetComponent<FPSController>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(gm.checkpoints.transform.childCount > 0)
        {
            // Only child 0 is activated, so once it is destroyed the next child takes index 0 and
            // is shown on a later frame.
            gm.checkpoints.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "punch" || col.gameObject.tag == "ghost")
        {
            Debug.Log("WORKING");
            fpsc.PlayerHealthChecker();
        }
    }
}
