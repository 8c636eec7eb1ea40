/*
 * Fighter that flies along world -z at enemySpeed and is removed after 10 seconds. While above z
 * 10 it aims at the MainCamera-tagged object, and it fires laserbeamEnemy along that aim every 3
 * seconds. Ramming the player costs 4 of the manager's health and vibrates the device; a player
 * bolt scores 5.
 */
using UnityEngine;

public class FighterStraight : MonoBehaviour
{
    public float enemySpeed = 20f;
    public float timeBetweenShots= 2f;
    public GameObject laserbeamEnemy;
    Transform target;
    MyGameManager manager;
    float TimeBtwnShots = 3f;
    /// <summary>
    /// Starting t at TimeBtwnShots makes the first shot fire on the first physics step.
    /// </summary>
    float t=3;
    Vector3 relativePos;
    public GameObject explosion;
    
    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }
    void Start()
    {
        manager = FindObjectOfType<MyGameManager>();
        Destroy(gameObject, 10);
    }

    void Update()
    {
        // Below z 10 the last aim is kept; since the move uses world space, aiming turns only the
        // model and its shots, not its path.
        if (transform.position.z > 10)
        {
            relativePos = target.position - transform.position;
            transform.rotation = Quaternion.LookRotation(relativePos);
        }
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * Time.fixedDeltaTime*-enemySpeed, Space.World);
        t += Time.fixedDeltaTime;
        if (t >= TimeBtwnShots)
        {
            EnemyShoot();
            t = 0;
        }
    }

    void EnemyShoot()
    {
        Instantiate(laserbeamEnemy, transform.position, transform.rotation);
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            manager.health -= 4;
            collision.gameObject.GetComponent<AudioSource>().Play();
            Handheld.Vibrate();
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            Destroy(gameObject);
        }

        if (collision.gameObject.tag == "laserbolt")
        {
            manager.score += 5;
            Destroy(collision.gameObject);
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            Destroy(gameObject);
        }

    }
}
