using UnityEngine;

public class SpawnerMove : MonoBehaviour
{
    public float speed = 1;
    public float speedUp = 1;

    public float Zpos;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(0, 0, 75);
    }

    void FixedUpdate()
    {
        // Moves by speed units per physics step, not per second, so the rate depends on the fixed
        // timestep.
        transform.Translate(Vector3.up * speedUp, Space.World);
        transform.Translate(Vector3.right * speed, Space.World);

        // At the x edge a new magnitude of 0.5 to 1.5 is picked, pointing back inside.
        if (transform.position.x >= 12 || transform.position.x <= -12)
        {
            if (transform.position.x >= 12)
            {
                speed = Random.Range(0.5f, 1.5f);
            }
            else
            {
                speed = Random.Range(-1.5f, -0.5f);
            }


            speed = -speed;
        }
        if (transform.position.y >= 5 || transform.position.y <= -5)
        {
            speedUp = -speedUp;
        }
    }
}
