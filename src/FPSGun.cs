using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPSGun : MonoBehaviour {
    // For effects..
    [HideInInspector]
    public GameObject mainEye;
    [HideInInspector]
    public GameObject normalShooting;
    [HideInInspector]
    public GameObject zoomedShooting;
    public GameObject reticleMidPoint;
    public GameObject shootingPoint;
    public GameObject muzzleFlash;

    // For reloading and shooting sound..
    public AudioClip[] soundClip;

    // For animation
    public bool shootPressed, isShooting, isReloading, isZoomed;
    public Animation anim;
    public string idlePose;
    public string reloadPose;
    public string shootPose;

    public int totalMagazine;
    public int magazine;
    public int bulletsFirePerRound;    // Add the bullets fire per sentence..
    public int bulletShooted;

    public Text bulletText;
    // Impact Effect 2 type as we are also using blood shooting..
    [HideInInspector]
    public GameObject bulletImpact;
    [HideInInspector]
    public GameObject bloodImpact;

    void Start() {
        // Shooted bullet are null initially..
        bulletShooted = 0;
        // SHowing reload pose starting..
        GetComponent<Animation>().CrossFade(reloadPose, 0.5f);
        GetComponent<AudioSource>().clip = soundClip[0];
        GetComponent<AudioSource>().Play();
        
        anim = GetComponent<Animation>();
        // rem is the reserve beyond the loaded rounds, floored at 0; e.g. magazine 30 and
        // bulletsFirePerRound 10 show "10 / 20".
        int rem = magazine - bulletsFirePerRound < 0 ? 0 : magazine - bulletsFirePerRound;

        bulletText.text = (bulletsFirePerRound - bulletShooted) + " / " + rem;
    }

    void IdleAnim() {
        GetComponent<Animation>().CrossFade(idlePose, 0.5f);
    }

     void Update() {

        // Rebuilt every frame so the text follows shots and reloads; with magazine 5 and
        // bulletsFirePerRound 10 the reserve shows 0, not -5.
        int rem = magazine - bulletsFirePerRound < 0 ? 0 : magazine - bulletsFirePerRound;

        bulletText.text = (bulletsFirePerRound - bulletShooted) + " / " + rem;

       
        // shootPressed stays true while the on-screen button is held, so holding it keeps firing
        // once each shot's wait clears isShooting.
        if(Input.GetKeyDown(KeyCode.X) || shootPressed) {
            // If animation is not shooting and the player is in not reloading state then we can shoot..
            if(!isShooting && !isReloading) {
                // Now make a check that magazine is not null..
                if(magazine != 0) {
                    muzzleFlash.SetActive(true);
                    Shooting();
                }

                else {   // magazine = 0..
                    // Revert Back to Idle Pose..
                    if (!anim.isPlaying)
                    {
                        anim.CrossFade(idlePose, 0.2f);
                    }
                    // Play the empty magazine sound..
                    GetComponent<AudioSource>().clip = soundClip[2];
                    if(!GetComponent<AudioSource>().isPlaying) {
                        GetComponent<AudioSource>().Play();
                    }
                }
            }
        }

        if(Input.GetKeyDown(KeyCode.R)) {
            // Manual reload is refused while the shot or reload wait is running, which keeps the
            // two coroutines from overlapping.
            if(!isShooting && !isReloading && magazine != 0) {
                Reloading();
            }
        }
    }

    public void OnPointerDownShootPressed()
    {
        shootPressed = true;
    }
    public void OnPointerUpShootPressed()
    {
        shootPressed = false;
    }

     // To Use the sniper rifle feature..
     // we simply need to change the field of view of the
     // Main Camera.
     void Zooming() {
        if(isZoomed == false) {
            // Change the field of view of the main camera to 40f..
            mainEye.GetComponent<Camera>().fieldOfView = 40f;

            // Change the zoomed shooting and normal shooting effect assests..
            zoomedShooting.SetActive(true);
            // The reticle is the first child of the active shooting overlay, so the aim target
            // follows the zoom state.
            reticleMidPoint = zoomedShooting.transform.GetChild(0).gameObject;

            // Normal shooting is not required..
            normalShooting.SetActive(false);

            isZoomed = true;
        }

        else {
            // Change the field of view back to 80f..
            mainEye.GetComponent<Camera>().fieldOfView = 80f;

            // Change the zoomed shooting and normal shooting effect assests..
            zoomedShooting.SetActive(false);
            normalShooting.SetActive(true);

            reticleMidPoint = normalShooting.transform.GetChild(0).gameObject;

            isZoomed = false;
        }
     }

     void Shooting() {
        // Aiming the shooting point at the reticle makes the ray below go where the crosshair
        // shows.
        shootingPoint.gameObject.transform.LookAt(reticleMidPoint.transform);

        // Now generate the raycast..
        Invoke("DisableMuzzle", 0.02f);
        RaycastHit hit;

        // The ray only decides what is hit; a shot into empty space still spends a round and
        // starts the wait.
        if(Physics.Raycast(shootingPoint.transform.position, shootingPoint.transform.TransformDirection(Vector3.forward) * 500, out hit)) {

            Debug.DrawRay(shootingPoint.transform.position, shootingPoint.transform.TransformDirection(Vector3.forward) * 500, Color.red);
            Debug.LogError(hit.collider.name);
            
            //now check if hit object is Human or Ground

            if (hit.collider.tag == "girlghost")
            {
                // Tagged objects must carry the matching movement script, or GetComponent returns
                // null and the call throws.
                hit.collider.gameObject.GetComponent<EnemyMovement>().HealthChecker();
            }
            else
            {
                if (hit.collider.tag == "ghost")
                {
                    hit.collider.gameObject.GetComponent<Enemy2Movement>().HealthChecker();
                }
            }
        }

            bulletShooted = bulletShooted + 1;
            
            // Now play the animation..
            GetComponent<Animation>().clip = GetComponent<Animation>()[shootPose].clip;
            // StopAll cuts the reload or idle clip so the shot pose starts at once.
            GetComponent<Animation>().CrossFade(shootPose, 0.5f, PlayMode.StopAll);

            GetComponent<AudioSource>().clip = soundClip[1];
            GetComponent<AudioSource>().Play();

            // IsShooting flag is used to stop the animation from spamming while shooting the weapon..
            isShooting = true;

            // Now wait till the animation ends..
            StartCoroutine(WaitAfterShoot());
     }

     void DisableMuzzle() {
        muzzleFlash.SetActive(false);
     }

     public void Reloading() {
        // Animate the reload animation..
        GetComponent<Animation>().CrossFade(reloadPose, 0.5f);
        GetComponent<AudioSource>().clip = soundClip[0];
        GetComponent<AudioSource>().Play();

        // isReloading blocks shooting and manual reload until WaitAfterReload clears it after the
        // reload clip length.
        isReloading = true;

        //---For making the Magazine stable if reloaded while zoomed---
        if(isZoomed) {
            // Change the field of view of the main camera to 80f..
            mainEye.GetComponent<Camera>().fieldOfView = 80f;

            zoomedShooting.SetActive(false);
            normalShooting.SetActive(true);
        }
        magazineCheck();
        StartCoroutine(WaitAfterReload());
     }

    void magazineCheck()
    {
        // Spent rounds leave the total only here; e.g. magazine 30 with 10 shot leaves 20 and
        // resets the shot count to 0.
        magazine = magazine - bulletShooted;
        bulletShooted = 0;
        // The zero check keeps the division below from throwing once the per-load count has
        // reached 0.
        if (bulletsFirePerRound != 0)
        {
            // Integer division: 20 / 10 = 1 keeps a full load, while 7 / 10 = 0 shrinks the load
            // to the 7 rounds left.
            if (magazine / bulletsFirePerRound >= 1)
            {
                bulletsFirePerRound = bulletsFirePerRound;
            }
            else
            {
                // Set the bullets fire to remaining mags..
                bulletsFirePerRound = magazine;
            }
        }
    }

     IEnumerator WaitAfterShoot() {
        // First we need to reset the animation..
        this.gameObject.GetComponent<Animation>().Play();

        // Wait for the animation to end..
        yield return new WaitForSeconds(anim.GetClip(shootPose).length);

        // The gun reloads by itself only after the last loaded round and only while rounds remain;
        // isShooting is cleared after that call.
        if(bulletShooted == bulletsFirePerRound && magazine != 0) {

            // Reload The Gun..
            Reloading();
        }
        isShooting = false;
     }

     IEnumerator WaitAfterReload() {
        yield return new WaitForSeconds(anim.GetClip(reloadPose).length);
        isReloading = false;

        // Zoom visuals are turned off while reloading and brought back here if the player was
        // zoomed.
        if(isZoomed) {
            // Change the field of view of the main camera to 40f..
            mainEye.GetComponent<Camera>().fieldOfView = 40f;

            zoomedShooting.SetActive(true);
            normalShooting.SetActive(false);
        }
     }

     void OnDrawGizmosSelected() {
        // Line..
        Gizmos.color = Color.blue;

        Gizmos.DrawLine(shootingPoint.transform.position, reticleMidPoint.transform.position);
     }
}
