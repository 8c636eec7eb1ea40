/*
 * Spawns a laser beam at the muzzle while space is held, at most once every timeBetweenShots
 * seconds.
 */
using UnityEngine;

public class MuzzleShoot : MonoBehaviour
{
    public GameObject laserBeam;

    public float t = 0;
    public float timeBetweenShots = 1f;

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        if (Input.GetKey(KeyCode.Space) && t >= timeBetweenShots)
        {
            Shoot();
            t = 0;
        }
    }

    /// <summary>
    /// There is no cooldown here; only the call from Update is limited.
    /// </summary>
    public void Shoot()
    {
        Instantiate(laserBeam, transform.position, transform.rotation);
       
    }




}
