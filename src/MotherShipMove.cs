/*
 * Brings a large ship in along world z and switches on its guns once its z is 20 or less; laser
 * bolts that enter its trigger are removed and add 2 to the score.
 */
using UnityEngine;

public class MotherShipMove : MonoBehaviour
{
    public Transform target;
    public Vector3 Startpoint = new Vector3( 0,0,100);

    public GameObject[]guns;
    public float TimeToTurn = 5f;
    float time; public GameObject explosion;
    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
    // Start is called before the first frame update
    void Start()
    {
        transform.position = Startpoint;
        transform.rotation =Quaternion.Euler(-55, -125,-26);
    }

    Vector3 lookdir;
    // Update is called once per frame
    void FixedUpdate()
    { lookdir = transform.position - target.position;

        if (transform.position.z > 20)
        {
            // The 0 argument is Space.World, so the ship moves 1 unit per second toward negative z
            // whatever its rotation: from the default z of 100 it reaches 20 after 80 s.
            transform.Translate(-Vector3.forward* Time.fixedDeltaTime, 0);
            transform.Rotate((Vector3.left+Vector3.forward*2)* Time.fixedDeltaTime);
        }
        else
        {
            foreach (GameObject g in guns)
            {
                g.SetActive(true);
            }
        }


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "laserbolt")
        {
            Destroy(Instantiate(explosion, other.transform.position, Quaternion.identity), 0.5f);
            Destroy(other.gameObject);
            FindObjectOfType<MyGameManager>().score += 2;
        }
    }
}
