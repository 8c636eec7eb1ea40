/*
 * Drives an object along world +z at fwdSpeed and removes it after 9 s, or earlier on a hit: a
 * laser bolt adds 1 to the score, and the player takes 1 damage, with the manager's Shake, a
 * vibration and the player's sound.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    public float fwdSpeed = 15f;
    public GameObject blast;

    MyGameManager manager;
    private void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("manager").GetComponent<MyGameManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
       
        Destroy(this.gameObject, 9f);
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        // The 0 argument is Space.World, so the object's rotation does not change where it moves.
        transform.Translate(Vector3.forward * Time.fixedDeltaTime * fwdSpeed, 0);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "laserbolt")
        {
            manager.score ++;
            
            Instantiate(blast, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
        else if (collision.gameObject.tag == "Player")
        {
            manager.TakeDamage(1);
            manager.Shake();
            Handheld.Vibrate();
            collision.gameObject.GetComponent<AudioSource>().Play();
            Instantiate(blast, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
