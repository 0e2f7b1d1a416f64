/*
 * Controls a girl ghost that, on first contact with the player, plays a sound and runs toward a
 * target cube. It is destroyed when it touches an object named CubeOBJ. OnTriggerEnter disables
 * its sphere trigger and sets isTriggered, after which Update moves it toward the cube at 5 units
 * per second. HealthChecker lowers its health, updates HealthBar and destroys the ghost once
 * health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class EnemyMovement : MonoBehaviour
{
    /// Player Instances
    private GameObject fpsPlayer;
    GameManager gm;
    FPSController fpsc;
    Animation anims;
    [SerializeField]
    bool isTriggered;
    [SerializeField]
    private GameObject rightHand;
    private bool isPunching;

    // Enemy Values
    [SerializeField]
    private float healthEnemy = 100;
    private bool healthFinished;
    private bool isAlive;
    public Image HealthBar;
    public GameObject cube;
    public GameObject girlGhost;
    public Transform lookAtObject;

    private bool once = true;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        fpsc = GameObject.Find("GameManager").GetComponent<FPSController>();
        isAlive = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTriggered)
        {
            CheckDetection();
        }
    }

    void CheckDetection()
    {
        gameObject.GetComponent<Animation>().CrossFade("Running", 0.2f);
        transform.position = Vector3.MoveTowards(transform.position, cube.transform.position, 5f * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        // The ghost must carry the girlghost tag. Disabling the SphereCollider keeps this trigger
        // from firing again.
        if (col.gameObject.tag == "Player" && gameObject.tag == "girlghost" && !isTriggered)
        {
            GetComponent<AudioSource>().clip = gm.accessSounds.manageSounds.soundsFX[0];
            GetComponent<AudioSource>().Play();
            GetComponent<SphereCollider>().enabled = false;
            isTriggered = true;
            transform.LookAt(cube.transform.position);

        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "CubeOBJ" && isTriggered)
        {
            Destroy(gameObject);
        }
    }
    public void HealthChecker()
    {
        // A torch hit deals 10 and a gun hit 50; her kill was counted in advance by level 1.
        if (healthEnemy >= 0)
        {
            if (fpsc.isTorch)
            {
                healthEnemy -= 10;
            }
            else
            {
                healthEnemy -= 50;
            }
            // The fill is health divided by 100, so one torch hit from 100 shows 0.9 and one gun
            // hit shows 0.5.
            HealthBar.fillAmount = healthEnemy / 100;
        }

        // healthFinished keeps this block from running twice if another hit arrives before the
        // deferred Destroy removes the object.
        if (healthEnemy <= 0 && !healthFinished)
        {
            healthFinished = true;
            isAlive = false;
            Destroy(gameObject);
        }
    }
}
