/*
 * Spins a projectile and drives it along a world-space vector fixed at Start. On any collision it
 * calls the manager's Shake and destroys itself; a TestPlayerMove hit also costs 10 health,
 * vibrates and calls FlickerRed.
 */
using UnityEngine;

public class RotateSphereBlt : MonoBehaviour
{
    public float R_speed=3000f;
    public Vector3 move_dir;
    public float F_speed = 20f;
    Transform target;
    public MyGameManager manager;
    private void Awake()
    {
        manager = FindObjectOfType<MyGameManager>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Start is called before the first frame update
    void Start()
    {

        move_dir=target.position - transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Destroy(this.gameObject,3f);
        transform.Rotate(Vector3.up*Time.deltaTime *R_speed);
        // move_dir is not normalised and is negated here. Starting 10 units from the player with
        // F_speed 20, it moves 200 units per second, pointing away from the player.
        transform.Translate(move_dir*Time.deltaTime* -F_speed, 0);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<TestPlayerMove>()!= null)
        {
            manager.health-=10;
            Handheld.Vibrate();
            collision.gameObject.GetComponent<TestPlayerMove>().FlickerRed();
        }
        GameObject.FindGameObjectWithTag("manager").GetComponent<MyGameManager>().Shake();
        Destroy(this.gameObject);
    }

}
