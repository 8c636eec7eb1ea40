using UnityEngine;


public class SpawnerRockScript : MonoBehaviour
{

    public float speed = 1;
    public float speedUp = 1;
    private Transform player;
    private TestPlayerMove playerScript;


    public float timeBtwnSpawns = 0.5f;
    /// <summary>
    /// Starting at -10 holds back the first spawn by 10.5 seconds.
    /// </summary>
    public float t = -10f;
    public GameObject[] RockS;
    public float Zpos;
    private MyGameManager manager;

    //massage
    public string Msg;

    // extreme X coordinate (distanse betwen rock spawner and player on x axis musn't be > then extreme X)
    public float extremeX = 5f;

    // extreme Y coordinate (distanse betwen rock spawner and player on y axis musn't be > then extreme Y)
    public float extrmeY = 5f;

    // number of Enemys in wave (m2)
    public int numberOfEnemies;

    // wave
    public int waveNumber = 1;
    public int n;

    // Start is called before the first frame update
    void Start()
    {
        playerScript = FindObjectOfType<TestPlayerMove>();
        manager = FindObjectOfType<MyGameManager>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerScript.TypeMsg(Msg);
    }

    void FixedUpdate()
    {
        t += Time.fixedDeltaTime;
        // Per-step movement with no timestep scaling; bounds are kept relative to the player.
        transform.Translate(Vector3.up * speedUp + Vector3.right * speed);

        if (Mathf.Abs(transform.position.x - player.position.x) >= extremeX)
        {
            speed = -speed;
        }
        if (Mathf.Abs(transform.position.y - player.position.y) >= extrmeY)
        {
            speedUp = -speedUp;
        }

        if (t >= timeBtwnSpawns)
        {
            // Spawns waveNumber rocks at the same point; the t written inside the loop is
            // overwritten to 0 afterwards.
            for (int i = 0; i < waveNumber; i++)
            {
                Spawn();
                t = timeBtwnSpawns*0.85f;
            }
            t = 0;
        }
    }
    public void Spawn()
    {
        // n must be a valid index into RockS, or this throws.
        Instantiate(RockS[n], transform.position, Quaternion.identity);
    }
}
