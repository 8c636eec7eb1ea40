using UnityEngine;

/// <summary>
/// Spins at speedOfRotation degrees per second about the local up axis.
/// </summary>
public class RotateStation : MonoBehaviour
{
    public float speedOfRotation=10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * speedOfRotation);
    }
}
