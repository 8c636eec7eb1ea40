/*
 * Enemy craft that advances along world -z, turns using its offset from the camera, fires on a
 * timer, and explodes on hitting the player or a player bolt.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float enemySpeed = 20f;
    public float timeBetweenShots= 2f;

    public GameObject laserbeamEnemy;
    Transform target;
    GameObject manager;
    public GameObject explosion;
    float t;
    Vector3 relativePos;

    void Start()
    {

        target = FindObjectOfType<Camera>().transform;
        manager = GameObject.FindGameObjectWithTag("manager");
    }

    void Update()
    {
        // Pointing from the camera to the craft, this offset makes LookRotation face the craft
        // away from the camera.
        relativePos = transform.position - target.position;
    }
    void FixedUpdate()
    {
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        transform.rotation = rotation;

        t = t + Time.fixedDeltaTime;
        if (transform.position.z > 5)
        {
            // t gains three fixedDeltaTime per step while moving and two once stopped, so a 2 s
            // timer fires after about 0.67 s, and then after 1 s.
            t = t + Time.fixedDeltaTime;
            transform.Translate(Vector3.forward * Time.fixedDeltaTime * -enemySpeed, Space.World);
        }
        else
        {
            // At or below z 5 it halts and is removed about 2 seconds later.
            Destroy(gameObject, 2);
        }
        t = t + Time.fixedDeltaTime;
        if (t > timeBetweenShots)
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

        // A ram costs the player's MachineGunShoot 10 health; a player bolt adds 5 to the
        // MyGameManager on the manager-tagged object and removes the bolt too.
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<MachineGunShoot>().health -= 10;
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            collision.gameObject.GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }

        if (collision.gameObject.tag == "laserbolt")
        {
            manager.GetComponent<MyGameManager>().score += 5;
            Destroy(collision.gameObject);
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1);
            Destroy(gameObject);
        }

    }
}
