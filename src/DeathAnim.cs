/*
 * Plays the player's death once FPSController.Dead has disabled the FirstPersonController. Each
 * frame it pulls the main camera toward a child named Cube of the camera's parent and pushes the
 * flashlight's parent body forward. The Down hand animation plays once. When the camera's collider
 * enters this trigger, onceDied is set, and FPSController then starts the level-failed routine.
 */
using UnityEngine;
using UnityStandardAssets;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class DeathAnim : MonoBehaviour
{
    [ Header("Player Death")]
    private FPSController fpsc;
    public Transform startMarker;
    public Transform endMarker;
    public float speed = 1.0F;
    private bool once = true;
    void Start()
    {
        fpsc = GameObject.Find("GameManager").GetComponent<FPSController>();
        startMarker = Camera.main.transform;
        endMarker = Camera.main.transform.parent.Find("Cube").transform;
        Camera.main.transform.position = Vector3.Lerp(startMarker.position, endMarker.position, speed * Time.deltaTime);

    }

    void Update()
    {
        Death();
    }

    void Death()
    {
        if (!fpsc.fpsPlayer.GetComponent<FirstPersonController>().enabled)
        {
            // startMarker is the camera itself, so the lerp starts from the current position. At
            // speed 1 and 60 fps, each frame closes about 1/60 of the remaining distance.
            Camera.main.transform.position = Vector3.Lerp(startMarker.position, endMarker.position, speed * Time.deltaTime);
            Rigidbody _rb = fpsc.flastLight.transform.parent.GetComponent<Rigidbody>();
            float hitForce = 7f;
            _rb.AddForce(transform.forward * hitForce);
            if (once)
            {
                once = false;
                fpsc.fpsPlayerHand.GetComponent<Animation>().CrossFade("Down",0.2f);
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "MainCamera")
        {
            fpsc.onceDied = true;
            Debug.Log(col.gameObject.name);
        }
    }
}
