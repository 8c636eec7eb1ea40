/*
 * Drives an enemy ship that turns to face the main camera every physics step. Beyond z 20 it flies
 * forward and fires from both muzzles every timeBetweenShots. At z 20 or nearer it strafes along
 * world x, reversing every transverseTime, and keeps firing. Each laserbolt trigger subtracts
 * damege from health. When health lands exactly on 70 or 40 an engine bursts and adds 20 score. At
 * 0 or below the ship adds 60, spawns the final explosion and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestructEnemy : MonoBehaviour
{
    // laserbeam prefab;
    public GameObject laserbeamEnemy;
    public GameObject target;
    public GameObject manager;
    // Time to shott 
    private float t;
    //shoted point
    public Transform muzzle1;
    public Transform muzzle2;
    // explosion
    public GameObject exp1;
    public GameObject expLEng;
    public GameObject expREng;
    public GameObject ExpFinal;

    public GameObject lEng;
    public GameObject rEng;

    public bool fire;


    // forward movement speed
    public float enemySpeed = 3f;
    //transverse movement speed
    public float enemyTransverseSpeed = 1.5f;
    //transverse time
    public float transverseTime = 4;
    //Time between shots
    public float timeBetweenShots = 2f;
    //current health
    public int health = 100;
    //Damege how much
    public int damege = 1;
    //Destroy?
    public bool done = true;
    private bool destroy = true;

    //timer
    public float s = 0;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("MainCamera");
        manager = GameObject.FindGameObjectWithTag("manager");
    }

    void FixedUpdate()
    {
        // Target position minus own position gives the direction to the camera, and LookRotation
        // turns that into the ship's facing.
        Quaternion lookRotation = Quaternion.LookRotation(-(transform.position) + target.transform.position);
        //our rotation will now be to look towards the player
        transform.rotation = lookRotation;

        // fire only selects the phase: false is the approach, true is strafing, and both phases
        // shoot.
        if (transform.position.z > 20)
        {
            fire = false;
        }
        else
        {
            fire = true;
        }

        if (fire == false)
        {
            // t is shared by both phases, so the shot timer carries over when the ship crosses z
            // 20.
            t += Time.fixedDeltaTime;

            transform.Translate(Vector3.forward * Time.fixedDeltaTime * enemySpeed, Space.Self);
            if (t > timeBetweenShots)
            {
                Enemy2Shoot();
                t = 0;
            }
        }
        //Destroy
        if (destroy == true)
        {
            // Only exact values match. With damege 1 health steps onto 70 and 40. With damege 7 it
            // goes from 72 to 65 and never triggers the left engine burst.
            switch (health)
            {
                case 40:
                    RightEngineBurst();
                    // Clearing destroy stops the burst from repeating on later steps while health
                    // stays at 40.
                    destroy = false;

                    break;
                case 70:
                    LeftEngineBurst();
                    destroy = false;
                    break;
            }
        }

        // The flag is re-armed only once health has moved off both trigger values.
        if (health != 70 && health != 40)
        {
            destroy = true;
        }

        // Destroy takes effect after the frame, so this script is switched off to keep later
        // physics steps of the same frame from calling FinalBurst again.
        if (health <= 0)
        {
            FinalBurst();
            Destroy(this.gameObject);
            enabled = false;
        }

        if (fire == true)
        {
            s += Time.fixedDeltaTime;

            if (s >= transverseTime)
            {
                // With transverseTime 4 and speed 1.5, the ship moves 6 units one way before
                // reversing.
                enemyTransverseSpeed = -enemyTransverseSpeed;
                s = 0;
            }

            transform.Translate(Vector3.right * Time.fixedDeltaTime * enemyTransverseSpeed, Space.World);
            t += Time.fixedDeltaTime;
            if (t > timeBetweenShots)
            {
                Enemy2Shoot();
                t = 0;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //when bullet hit enemy will loose helath and emit particals
        if (other.gameObject.tag == "laserbolt")
        {
            health -= damege;
            exp1.GetComponent<ParticleSystem>().Play();
        }
    }

    void Enemy2Shoot()
    {
        Instantiate(laserbeamEnemy, muzzle1.position, muzzle1.rotation);
        Instantiate(laserbeamEnemy, muzzle2.position, muzzle2.rotation);
    }

    public void LeftEngineBurst()
    {
        expLEng.SetActive(true);
        lEng.SetActive(false);
        FindObjectOfType<MyGameManager>().score += 20;
    }
    public void RightEngineBurst()
    {
        expREng.SetActive(true);
        rEng.SetActive(false);

        FindObjectOfType<MyGameManager>().score += 20;
    }

    public void FinalBurst()
    {
        FindObjectOfType<MyGameManager>().score += 60;
        GameObject EXP = Instantiate(ExpFinal, transform.position, Quaternion.identity);
        // The final explosion object is removed after 4 seconds.
        Destroy(EXP, 4);
    }

    IEnumerator Hold(float secs)
    {
        yield return new WaitForSeconds(secs);
    }
}
