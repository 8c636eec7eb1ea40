/*
 * Rolls this object about its own z axis by rotationSpeed degrees per second of physics time.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    // the speed of rotation     
    public float rotationSpeed = 1;

    void Start()
    {

    }

    void FixedUpdate()
    {
        transform.Rotate(Vector3.forward * Time.fixedDeltaTime *rotationSpeed);
    }
}
