/*
 * Turns toward the MainCamera every frame and spawns Laser at its pose every 3 seconds of physics
 * time. A spawned bolt with RotateSphereBlt gets the latest aim vector as its move_dir.
 */
using UnityEngine;

public class MStrageting : MonoBehaviour
{
    private Vector3 Aim;
    public float t;
    public Transform target;
    public GameObject Laser;
    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }
    void Update()
    {
        // Aim is not normalized; its length is the current distance to the camera.
        Aim = (target.transform.position - this.transform.position);
        this.transform.rotation = Quaternion.LookRotation(Aim);
    }
    void FixedUpdate()
    {
        t += Time.fixedDeltaTime;
        if (t > 3)
        {
            var bolt = Instantiate(Laser, transform.position, transform.rotation);
            if (bolt.GetComponent<RotateSphereBlt>() != null)
            {
                bolt.GetComponent<RotateSphereBlt>().move_dir = Aim;
            }
            // Resetting to 0 instead of subtracting 3 drops any overshoot from the interval.
            t = 0;
        }
    }
}
