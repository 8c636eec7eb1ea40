/*
 * Spawns a laserbeamEnemy copy at this muzzle every timeBtwnShots seconds of physics time, then
 * sets the copy to a fixed 180 degree yaw, so its heading ignores the muzzle's own rotation.
 */
using UnityEngine;

public class EnemeyMuzzle : MonoBehaviour
{
    public float timeBtwnShots = 3f;
    public GameObject laserbeamEnemy;
    public Transform target;

    Vector3 relativePos;
    float t;
    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
    void FixedUpdate()
    {
        t += Time.fixedDeltaTime;


        if (t >= timeBtwnShots)
        {
            EnemyShoot();
            t = 0;
        }
    }

    void EnemyShoot()
    {
        GameObject bolt = Instantiate(laserbeamEnemy, transform.position, transform.rotation);
        bolt.transform.rotation = Quaternion.Euler(0, 180f, 0);
    }
}
