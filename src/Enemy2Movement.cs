/*
 * Drives a ghost that chases and attacks the player and takes damage from the player's weapons.
 * Update runs Movement only after autoAttack is set, either by GameManager.timerEndAttack or by
 * FPSController's raycast. Between 5 and 30 units away the ghost runs at the player, and under 5
 * it attacks. Each Attack clip that ends with the ghost alive calls
 * FPSController.PlayerHealthChecker. HealthChecker applies hits, counts a kill in GameManager and
 * destroys the object after its death clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
public class Enemy2Movement : MonoBehaviour
{
    public float healthEnemy = 100;
    bool healthFinished;
    public bool isAlive;
    GameManager gm;
    FPSController fpsc;
    Animation anims;

    /// <summary>
    /// Gate for starting attacks: WaitForAttackAnim clears it for the length of the Attack clip, so
    /// only one attack runs at a time.
    /// </summary>
    bool isAttacking;
    /// <summary>
    /// True while the Hit clip plays. It blocks movement and further damage until WaitForHitAnim
    /// clears it.
    /// </summary>
    bool isAttacked;

    public bool autoAttack;
    // Start is called before the first frame update
    void Start()
    {
        isAlive = true;
        healthFinished = false;
        isAttacked = false;
        isAttacking = true;
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        fpsc = GameObject.Find("GameManager").GetComponent<FPSController>();
        anims = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gm.timerEndAttack)
        {
            autoAttack = true;
        }

        if (autoAttack)
        {
            Movement();
        }
    }

    void Movement()
    {
        float distance = Vector3.Distance(transform.position, fpsc.fpsPlayer.transform.position);
        // if enemy not attacked and alive
        if (!isAttacked && isAlive)
        {
            // timerEndAttack makes the ghost run from any distance. It stays set until the ghost
            // comes within 5 units.
            if ((distance > 5 && distance <= 30) || gm.timerEndAttack)
            {
                // running
                anims.CrossFade("move_forward_fast", 0.2f);
                transform.LookAt(fpsc.fpsPlayer.transform);
                transform.position = Vector3.MoveTowards(transform.position, fpsc.fpsPlayer.transform.position, 5f * Time.deltaTime);

            }

            if (distance < 5)
            {
                gm.timerEndAttack = false;
                transform.LookAt(fpsc.fpsPlayer.transform);
                if (isAttacking)
                {
                    //attacking
                    anims.CrossFade("Attack", 0.2f);
                    StartCoroutine(WaitForAttackAnim());
                }
            }
        }
    }

    public void HealthChecker()
    {
        // A hit that lands during the Hit clip is ignored. From 100, the torch needs ten accepted
        // hits to reach 0 and the gun needs two.
        if (healthEnemy >= 0 && !isAttacked)
        {
            anims.Stop();
            isAttacked = true;
            if (fpsc.isTorch)
            {
                healthEnemy -= 10;
            }
            else
            {
                healthEnemy -= 50;
            }

            anims.CrossFade("Hit", 0.2f);
            StartCoroutine(WaitForHitAnim());
        }

        if (healthEnemy <= 0 && !healthFinished)
        {
            // healthFinished makes this death block, and so the kill count, run only once per
            // ghost.
            gm.enemiesKilled++;
            isAlive = false;
            GetComponent<BoxCollider>().enabled = false;
            healthFinished = true;
            isAttacking = false;
            anims.Stop();
            anims.CrossFade("Death", 0.2f);
            // check if death only once
            if (!gm.deathOnce)
            {
                gm.deathOnce = true;
                gm.TimerForAttacking();
            }
            // The object outlives its death clip by 0.5 s, so the animation can finish.
            Destroy(gameObject, anims["Death"].length + 0.5f);
        }
    }

    IEnumerator WaitForHitAnim()
    {
        yield return new WaitForSeconds(anims["Hit"].length);
        isAttacked = false;
    }

    IEnumerator WaitForAttackAnim()
    {
        isAttacking = false;
        yield return new WaitForSeconds(anims["Attack"].length);
        isAttacking = true;
        // A ghost killed while the clip played deals no damage.
        if (isAlive)
        {
            HurtSound();
            fpsc.PlayerHealthChecker();
        }
    }

    void HurtSound()
    {
        // A random hurt clip is assigned on every hit, but it plays only when the source is not
        // already playing.
        fpsc.fpsPlayer.transform.Find("HurtAudio").gameObject.GetComponent<AudioSource>().clip = gm.accessSounds.manageSounds.playerHurtFX[Random.Range(0, gm.accessSounds.manageSounds.playerHurtFX.Length)];
        if (!fpsc.fpsPlayer.transform.Find("HurtAudio").gameObject.GetComponent<AudioSource>().isPlaying)
        {
            fpsc.fpsPlayer.transform.Find("HurtAudio").gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
