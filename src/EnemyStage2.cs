/*
 * Moves a ship that turns toward the camera each physics step. Beyond z 20 it translates along its
 * local forward axis scaled by -enemySpeed and pitches about its local x. Nearer, it slides along
 * world x, bouncing between x -2 and 2, and fires from both muzzles on a timer. On any collision
 * it plays the manager's audio, spawns a 1-second explosion and destroys itself. A Player loses 10
 * MachineGunShoot health, and any other object hit is destroyed.
 */
using UnityEngine;


public class EnemyStage2 : MonoBehaviour
{
    public float enemySpeed = 20;
    //Time between shottings
    public float timeBetweenShots = 2f;
    // laserbeam prefab;
    public GameObject laserbeamEnemy;
    //shotting direction
    private Transform target;
    //manager
    private GameObject manager;
    //explosion 
    public GameObject explosion;
    // Time to shott 
    private float t;
    //shoted point
    public Transform muzzle1;
    public Transform muzzle2;
    // Start is called before the first frame update
    void Start()
    {
        target = FindObjectOfType<Camera>().transform;
        manager = GameObject.FindGameObjectWithTag("manager");
    }

    void FixedUpdate()
    {
        Quaternion lookRotation = Quaternion.LookRotation(-(transform.position - target.position));
        //our rotation will now be to look towards the player
        transform.rotation = lookRotation;

        // t grows in up to three places per step. With fixedDeltaTime 0.02 and 2 s between shots,
        // the ship fires after about 34 steps beyond z 20 and about 51 steps nearer.
        t += Time.fixedDeltaTime;

        if (transform.position.z > 20)
        {
            t += Time.fixedDeltaTime;

            transform.Translate((Vector3.forward) * Time.fixedDeltaTime * -enemySpeed, Space.Self);
            transform.Rotate((Vector3.right) * Time.fixedDeltaTime * enemySpeed, Space.Self);

        }
        else
        {
            transform.Translate(Vector3.right * Time.fixedDeltaTime * enemySpeed, Space.World);

            // Bounces back on x 2 or x -2.
            if (transform.position.x >= 2 || transform.position.x <= -2)
            {
                enemySpeed = -enemySpeed;
            }
        }

        t += Time.fixedDeltaTime;
        if (t > timeBetweenShots)
        {
            Enemy2Shoot();
            t = 0;
        }
    }

    void Enemy2Shoot()
    {
        Instantiate(laserbeamEnemy, muzzle1.position, muzzle1.rotation);
        Instantiate(laserbeamEnemy, muzzle2.position, muzzle2.rotation);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // The manager is looked up by tag again on each collision, separately from the cached
        // field.
        GameObject.FindWithTag("manager").GetComponent<AudioSource>().Play();
        if (collision.gameObject.tag == "Player")
        {
            // The Player object must carry MachineGunShoot, or this GetComponent returns null.
            collision.gameObject.GetComponent<MachineGunShoot>().health -= 10;
            GameObject Expl = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(Expl, 1);
            Destroy(gameObject);
        }
        else{
            manager.GetComponent<AudioSource>().Play();
            // Whatever else this ship collides with is destroyed along with it.
            Destroy(collision.gameObject);
            GameObject Expl = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(Expl, 1);
            Destroy(gameObject);
        }
    }
}
