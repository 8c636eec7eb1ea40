/*
 * Flies a fighter along its local forward axis at Speed each physics step; the default -2 moves it
 * backward. Outside the z band 8 to 40 it also pitches about world x. Inside the band it fires
 * from its own pose every 2 seconds. Any collision except with an enemyLaser-tagged object spawns
 * a 1-second explosion and destroys the fighter.
 */
using UnityEngine;

public class FighterMove : MonoBehaviour
{
    public float Speed = -2f;
    public float timer = 25f;
    public Transform target;
    private bool turn = true;
    public bool Move;


    //timer
    private float startTime;
    private float shootTime;

    public GameObject laserbeamEnemy;
    public GameObject explosion;

    void Start()
    {
        startTime = Time.time;
        shootTime = Time.time;
    }

    void FixedUpdate()
    {
        // Fires once every 2 seconds while inside the band.
        if (Time.time - shootTime > 2f && turn == false)
        {
            EnemyShoot();
            shootTime = Time.time;
        }

        // turn is recomputed after the shot check, so the check uses the previous step's value.
        // Because turn starts true, there is no shot on the first step.
        if (transform.position.z < 8)
        {
            turn = true;
        }
        else if (transform.position.z > 40)
        {
            turn = true;
        }
        else
        {
            turn = false;
        }

        if (turn == true)
        {
            transform.Translate(Vector3.forward * Time.fixedDeltaTime * Speed, Space.Self);
            // Inside FixedUpdate Time.deltaTime equals the fixed step, so with Speed -2 this turns
            // -32 degrees per second.
            transform.Rotate(Vector3.right * Time.deltaTime * Speed * 16, Space.World);

        }
        else
        {
            turn = false;
        }

        if (turn == false)
        {
            transform.Translate(Vector3.forward * Time.fixedDeltaTime * Speed, Space.Self);
        }

    }

    void EnemyShoot()
    {
        Instantiate(laserbeamEnemy, transform.position, transform.rotation);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "enemyLaser")
        {
            
        }
        else
        {
            GameObject Expl = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(Expl, 1);
            Destroy(gameObject);
        }
    }
}
