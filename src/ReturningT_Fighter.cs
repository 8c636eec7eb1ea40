/*
 * Flies an enemy fighter at the main camera while its z is between 8 and 100, firing every 2 s,
 * and loops it outside that band. FixedUpdate reads the turn flag for shooting before it updates
 * the flag for movement, so shooting follows the previous step's mode. A laser bolt hit scores 5
 * and destroys it.
 */
using UnityEngine;

public class ReturningT_Fighter : MonoBehaviour
{
    public Transform target;
    public float Speed = 8f;
    public bool Move;
    public GameObject laserbeamEnemy; public GameObject explosion;
    public float timer = 25f;
    float startTime;
    float shootTime;
    Vector3 relativePos = Vector3.zero;
    Quaternion rotation;

    MyGameManager manager;
    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    // Start is called before the first frame update
    void Start()
    {
        manager=FindObjectOfType<MyGameManager>();
        startTime = Time.time;
        // Backdating by 1.9 s lets the first shot come 0.1 s after start, provided turn has been
        // cleared by then.
        shootTime = Time.time - 1.9f;
    }

    bool turn=true;
    // Update is called once per frame
    void FixedUpdate()
    {
        

        if ((Time.time - shootTime) > 2f && !turn)
        {
            EnemyShoot();
            shootTime = Time.time;
        }


        //moving the ship

        var fighterRotation = Quaternion.LookRotation(target.position - transform.position);

        if (transform.position.z < 8f || transform.position.z > 100f)
        { turn = true; }
        else
        {
            fighterRotation = Quaternion.LookRotation(target.position - transform.position);
            turn = false;
        }


        if (turn)
        {


            transform.Translate(Vector3.forward * Time.fixedDeltaTime * Speed*3, Space.Self);
            // Outside the band it moves at three times Speed and pitches about world x at Speed ×
            // 16 degrees per second (128 with the default 8), which bends its path into a loop.
            transform.Rotate(Vector3.right * Time.deltaTime * Speed * 16, Space.World);
        }
        else
        {
            transform.Translate(Vector3.forward * Time.fixedDeltaTime * Speed, Space.Self);

            transform.rotation = fighterRotation;
        }
    }

    void EnemyShoot()
    {
        Instantiate(laserbeamEnemy, transform.position, transform.rotation);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "laserbolt")
        {
            manager.score += 5;
            Destroy(Instantiate(explosion,transform.position,Quaternion.identity),1f);
            Destroy(this.gameObject);
        }
    }
}
