/*
 * Places the mothership at Startpoint with a fixed rotation. While z is above 20 it moves one unit
 * per second toward -z in world space while turning. Any collider entering its trigger is
 * destroyed and replaced by a 2-second explosion.
 */
using UnityEngine;

public class MotherShip_Move : MonoBehaviour
{
    Vector3 lookdir;
    public Vector3 Startpoint = new Vector3(0, 0, 100);
    Transform target;
    public float TimeToTurn = 5f;
    float time;
    public GameObject explosion;



    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("MainCamera").transform;
        transform.position = Startpoint;
        transform.rotation = Quaternion.Euler(-55, -125, -26);
    }

    void FixedUpdate()
    {
        lookdir = (transform.position - target.position);

        if (transform.position.z > 20)
        {
            // Once z reaches 20 or less, both movement and turning stop, and nothing moves the
            // ship back.
            transform.Translate(-Vector3.forward * Time.fixedDeltaTime, Space.World);
            transform.Rotate((Vector3.left + Vector3.forward * 2) * Time.fixedDeltaTime);
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        // Expl
        GameObject Expl = Instantiate(explosion, other.transform.position, Quaternion.identity);
        Destroy(Expl, 2);
        Destroy(other.gameObject);
    }

}
