/*
 * Moves a rock along world z and removes it when its z drops below -2 or when it hits anything.
 * Hitting the player costs 5 health through MachineGunShoot.TakeDamage; any other hit leaves a
 * blast that lasts 1 s.
 */
using UnityEngine;

public class RockTotate : MonoBehaviour
{
    public float fwdSpeed = 100f;
    // Start is called before the first frame update
    public GameObject blast;
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        Move();
        if (transform.position.z < -2)
        {
            Destroy(this.gameObject);
        }
    }

    void Move()
    {
        // The 0 argument is Space.World, so the sign of fwdSpeed alone sets the direction.
        transform.Translate(Vector3.forward * Time.fixedDeltaTime * fwdSpeed, 0);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<MachineGunShoot>().TakeDamage();
            Destroy(this.gameObject);
        }
        else
        {
            Destroy(Instantiate(blast, transform.position, transform.rotation), 1f);
            Destroy(this.gameObject);
        }
    }
}
