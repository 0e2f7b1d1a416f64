/*
 * Connects the on-screen controls to the FirstPersonController and runs the player's flashlight,
 * gun switching, pickups and health. While the player is alive, Update passes xValue, yValue,
 * xLook and yLook to the controller, drains the battery, and casts a short ray from the main
 * camera. That ray drives the crosshair, the pickup button and ghost aggression. UI callbacks set
 * flags or start coroutines that play hand animations and then swap torch and gun state. Damage
 * arrives through PlayerHealthChecker, Dead frees the body, and once onceDied is set Update starts
 * GameManager.LevelFailed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
public class FPSController : MonoBehaviour
{
    [Header("Player Controller")]
    public float playerHealth = 100;
    public float xValue;
    public float yValue;
    public float xLook;
    public float yLook;
    public float raycastRange = 0.5f;
    public bool isRunning;

    [Header("Player Objects")]
    public GameObject fpsPlayer;
    public GameObject fpsPlayerHand;
    public GameObject flastLight;
    public GameObject fpsGun;
    /// <summary>
    /// batteryLevel is the charge left. currentBatteryLevel is the full-scale value the fill bar
    /// divides by, and it is reset to the charge on each battery pickup.
    /// </summary>
    public float batteryLevel;
    public float currentBatteryLevel;
    [HideInInspector]
    public bool batteryDrained;
    private float tempIntensity;
    public GameObject flarePoint;
    public GameObject flareEffect;
    private bool isflareEffect;
    private bool isAlive;

    private bool isWeaponSwitching;
    private bool isPowerGained;


    public bool isGun;
    public bool isTorch;
    private bool isPickup;

    private Animation fpsAnim;
    private bool flashLightOn;

    public bool onceDied;
    public ParticleSystem[] ps;

    // UI Variables
    public GameObject lightToggle;
    public Sprite[] toggleImages;
    public GameObject switchButton;
    public GameObject powerButton;
    public GameObject shootButton;
    public GameObject pickupButton;
    public Image crosshair;
    public Text hintText;
    public Image BatteryRemain;
    public Animation bloodSplash;
    private FPSGun fpsgunscript;

    void Awake()
    {
        // Assigned in Awake, so the controller has its look component before any Start or Update
        // reads m_MouseLook.
        fpsPlayer.GetComponent<FirstPersonController>().m_MouseLook = GetComponent<MouseLook>();
    }

    // Start is called before the first frame update
    void Start()
    {
        currentBatteryLevel = batteryLevel;
        fpsgunscript = fpsGun.GetComponent<FPSGun>();
        onceDied = false;
        isTorch = true;
        isPowerGained = true;
        isflareEffect = true;
        isAlive = true;
        fpsPlayer.GetComponent<FirstPersonController>().m_IsWalking = true;
        flashLightOn = true;
        batteryDrained = false;
        fpsAnim = fpsPlayerHand.GetComponent<Animation>();
        // Sprite 1 is shown while the light is on and sprite 0 while it is off, as the two switch
        // coroutines use them.
        lightToggle.GetComponent<Image>().sprite = toggleImages[1];
        // The starting intensity is saved so the flicker and battery pickups can work from it.
        tempIntensity = flastLight.GetComponent<Light>().intensity;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAlive)
        {
            Controller();
            PowerSettings();
            RaycastDetection();
        }

        // DeathAnim sets onceDied when the camera reaches its marker. Clearing it here keeps
        // LevelFailed from being started again on later frames.
        if (!isAlive && onceDied)
        {
            onceDied = false;
            StartCoroutine(GetComponent<GameManager>().LevelFailed());
        }
        
    }

    void RaycastDetection()
    {
        RaycastHit hit;
        // The ray follows the camera's forward axis for raycastRange units, 0.5 by default. A miss
        // resets the crosshair and hides the pickup button.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.TransformDirection(Vector3.forward), out hit, raycastRange))
        {
            PickupsChecking(hit);
            EnemyChecking(hit);
        }
        else
        {
            crosshair.color = Color.white;
            pickupButton.SetActive(false);
        }

        Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.TransformDirection(Vector3.forward) * raycastRange, Color.red);
    }

    void PickupsChecking(RaycastHit hit)
    {
        if (hit.collider.gameObject.tag == "pickups")
        {
            crosshair.color = Color.green;
            pickupButton.SetActive(true);
            // isPickup stays set after the button is pressed until the ray next lands on a pickup,
            // so a press made while looking away still collects the next item aimed at.
            if (isPickup)
            {
                PickupObjects(hit);
            }
        }
        else if (hit.collider.gameObject.tag == "ghost")
        {

            crosshair.color = Color.red;
        }
        else
        {
            crosshair.color = Color.white;
            pickupButton.SetActive(false);
        }
    }
    void EnemyChecking(RaycastHit hit)
    {
        // Only on levels 2, 3 and 4 does looking at a ghost named Ghost1 or Ghost2 switch on its
        // autoAttack.
        if (GetComponent<GameManager>().currentLevel == 2 || GetComponent<GameManager>().currentLevel == 3 || GetComponent<GameManager>().currentLevel == 4)
        {
            if (hit.collider.tag == "ghost")
            {
                if (hit.collider.name == "Ghost1" || hit.collider.name == "Ghost2")
                {
                    hit.collider.gameObject.GetComponent<Enemy2Movement>().autoAttack = true;
                }
            }
        }
    }

    void Controller()
    {
        fpsPlayer.GetComponent<FirstPersonController>().horizontal = xValue;
        fpsPlayer.GetComponent<FirstPersonController>().vertical = yValue;
        // Vertical look input drives xRot and horizontal input drives yRot, each scaled by the
        // matching sensitivity.
        fpsPlayer.GetComponent<FirstPersonController>().m_MouseLook.xRot = yLook * fpsPlayer.GetComponent<FirstPersonController>().m_MouseLook.YSensitivity;
        fpsPlayer.GetComponent<FirstPersonController>().m_MouseLook.yRot = xLook * fpsPlayer.GetComponent<FirstPersonController>().m_MouseLook.XSensitivity;
    }

    public void PickupButtonClicked()
    {
        isPickup = true;
    }
    void PickupObjects(RaycastHit hit)
    {
        isPickup = false;
        if (!hit.collider.gameObject.GetComponent<AudioSource>().isPlaying)
        {
            hit.collider.gameObject.GetComponent<AudioSource>().Play();
        }

        if (hit.collider.gameObject.name == "Battery")
        {
            PowerGained();
        }
        else if (hit.collider.gameObject.name == "Bullets")
        {
            BulletsGained();
        }
        Destroy(hit.collider.gameObject.GetComponent<bl_MiniMapItem>().cacheItem);
        Destroy(hit.collider.gameObject);

    }

    void PowerSettings()
    {
        if (flashLightOn && !batteryDrained)
        {
            // Drain is per frame: 0.003 normally and 0.03 while the boost button is held. A charge
            // of 10 lasts about 3333 frames normally and about 333 boosted.
            if (!isflareEffect)
            {
                batteryLevel -= 0.03f;
            }
            else
            {
                batteryLevel -= 0.003f;
            }

            // Between 2 and 0 the light flickers, dimming each frame to the saved intensity minus
            // a random 1.2 to 2.
            if (batteryLevel <= 2f && batteryLevel >= 0f)
            {
                flastLight.GetComponent<Light>().intensity = tempIntensity - Random.Range(1.2f, 2f);
            }
            // At 0.2 or below, the light, the child 1 renderer and the boost button are turned
            // off. batteryDrained then stops draining until PowerGained.
            if (batteryLevel <= 0.2)
            {
                flastLight.GetComponent<Light>().intensity = 0;
                flastLight.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = false;
                powerButton.SetActive(false);

                batteryDrained = true;
            }
            // After a pickup sets both values to 10, a charge of 5 shows a half-full bar.
            BatteryRemain.fillAmount = batteryLevel / currentBatteryLevel;
        }
    }

    public void OnPointerDownRunningState()
    {
        fpsPlayer.GetComponent<FirstPersonController>().m_IsWalking = false;
    }
    public void OnPointerUpRunningState()
    {
        fpsPlayer.GetComponent<FirstPersonController>().m_IsWalking = true;
    }


    public void SwitchFlashLight()
    {
        if (flashLightOn)
        {
            flashLightOn = false;
            fpsAnim.CrossFade("SwitchLight");
            StartCoroutine(WaitForSwitchLightOff());
        }
        else
        {
            flashLightOn = true;
            fpsAnim.CrossFade("Up");
            StartCoroutine(WaitForSwitchLightOn());
        }
    }

    public void OnPointerDownPowerFlashLight()
    {
        if (isflareEffect)
        {
            isflareEffect = false;
            flareEffect.SetActive(true);
        }
    }
    public void OnPointerUpPowerFlashLight()
    {
        if (!isflareEffect)
        {
            isflareEffect = true;
        }
    }

    public void PowerGained()
    {
        flastLight.GetComponent<Light>().intensity = tempIntensity;

        if (batteryDrained)
        {
            flastLight.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
        // Each battery adds 10 to the charge left and makes that total the new full bar, so 3 left
        // becomes 13 and shows as full.
        batteryLevel += 10f;
        currentBatteryLevel = batteryLevel;
        if (flashLightOn)
        {
            powerButton.SetActive(true);
        }
        batteryDrained = false;
    }

    public void BulletsGained()
    {
        fpsgunscript.bulletShooted = 0;
        fpsgunscript.bulletsFirePerRound = 7;
        fpsgunscript.magazine += 7;
    }

    public void PlayerHealthChecker()
    {
        // The bar and percent text are set before this hit is subtracted, so they show the
        // previous health. On the first hit they read 100% while health drops to between 95 and
        // 98.
        GetComponent<MainGameUIManager>().HealthBar.fillAmount = (playerHealth) / 100;
        int health = (int)playerHealth;
        GetComponent<MainGameUIManager>().HealthBar.transform.GetChild(0).gameObject.GetComponent<Text>().text = health + "%";

        if (playerHealth >= 0)
        {
            //blood splash on screen
            if (!bloodSplash.isPlaying)
            {
                bloodSplash.CrossFade("BloodAnim", 0.2f);
            }
            // Each hit takes 2 to 5, so starting from 100 the player dies on the 20th call at the
            // earliest and the 50th at the latest.
            playerHealth -= Random.Range(2f, 5f);
        }
        // isAlive lets Dead run only once, and clearing it also stops Update's controls, battery
        // drain and raycast.
        if (playerHealth <= 0 && isAlive)
        {
            isAlive = false;

            Dead();
            GetComponent<GameManager>().canvas.SetActive(false);
        }
    }

    void Dead()
    {
        fpsPlayer.GetComponent<FirstPersonController>().enabled = false;
        Rigidbody _rb = flastLight.transform.parent.GetComponent<Rigidbody>();
        // Clearing all constraints, then freezing only Y and Z rotation with physics on, lets the
        // body fall and tip about its X axis.
        _rb.constraints = RigidbodyConstraints.None;
        _rb.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        _rb.isKinematic = false;
    }

    public void SwitchWeapon()
    {
        // The flag makes the shared flashlight coroutines finish with a torch and gun swap instead
        // of a plain light toggle.
        isWeaponSwitching = true;
        SwitchFlashLight();
    }

    IEnumerator WaitForSwitchLightOff()
    {
        // After SwitchLight the hand plays Down, and the light and its child 1 are hidden. Once
        // the Down clip ends, the torch or gun state is set.
        yield return new WaitForSeconds(fpsAnim["SwitchLight"].length);
        fpsAnim.CrossFade("Down");
        flastLight.transform.GetChild(1).gameObject.SetActive(false);
        flastLight.gameObject.GetComponent<Light>().enabled = false;
        lightToggle.GetComponent<Image>().sprite = toggleImages[0];
        if (isWeaponSwitching)
        {
            switchButton.SetActive(false);
            shootButton.SetActive(true);
        }
        powerButton.SetActive(false);

        yield return new WaitForSeconds(fpsAnim["Down"].length);
        // A plain toggle only marks the torch as off. A weapon switch also shows and reloads the
        // gun.
        if (!isWeaponSwitching)
        {
            isTorch = false;
        }

        if (isWeaponSwitching)
        {
            fpsGun.SetActive(true);
            fpsgunscript.Reloading();
            isWeaponSwitching = false;
            isGun = true;
            isTorch = false;
        }

    }

    IEnumerator WaitForSwitchLightOn()
    {
        // After the Up clip the light returns. A weapon switch also hides the gun and restores the
        // switch button.
        yield return new WaitForSeconds(fpsAnim["Up"].length);
        fpsAnim.CrossFade("SwitchLight");
        flastLight.transform.GetChild(1).gameObject.SetActive(true);
        flastLight.gameObject.GetComponent<Light>().enabled = true;
        lightToggle.GetComponent<Image>().sprite = toggleImages[1];
        if (!isWeaponSwitching)
        {
            isTorch = true;
        }
        if (isWeaponSwitching)
        {
            fpsGun.SetActive(false);

            isWeaponSwitching = false;
            isGun = false;
            isTorch = true;
            switchButton.SetActive(true);
            shootButton.SetActive(false);
        }

        // The boost button returns only while the battery is not drained.
        if (!batteryDrained)
        {
            powerButton.SetActive(true);
        }
    }
}
