/*
 * Moves a spawner along its local up axis and spawns speedCube every timeDelay seconds. At y 0 or
 * 2 it reverses and picks a new delay between 0.1 and 1.4 seconds.
 */
using UnityEngine;

public class SpeedSpawn : MonoBehaviour
{
    public float timeDelay = 1f;
    public GameObject speedCube;
    private float t;
    public float Speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        t = Time.time;
    }

    void FixedUpdate()
    {
        if (Time.time - t >= timeDelay)
        {
            Instantiate(speedCube, transform.position, Quaternion.identity);
            // Resetting to the current time drops any overshoot, so spawns land on physics steps
            // at or after the delay.
            t = Time.time;
        }
        if (transform.position.y <= 0 || transform.position.y >= 2)
        {
            Speed = -Speed;
            timeDelay = Random.Range(0.1f, 1.4f);
        }

        transform.Translate(Vector3.up * Speed * Time.deltaTime);
    }
}
