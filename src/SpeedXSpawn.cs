/*
 * Moves a spawner along its local x axis and spawns speedCube every timeDelay seconds. At x -3 or
 * 3 it reverses and picks a new delay between 0.4 and 1 second.
 */
using UnityEngine;

public class SpeedXSpawn : MonoBehaviour
{
    public float timeDelay = 1f;
    public GameObject speedCube;
    private float t;
    public float SpeedX = 0.5f;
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
        if (transform.position.x <= -3 || transform.position.x >= 3)
        {
            SpeedX = -SpeedX;
            timeDelay = Random.Range(0.4f, 1f);
        }

        transform.Translate(Vector3.right * SpeedX * Time.deltaTime);
    }
}
