using UnityEngine;

public class RandomRotator : MonoBehaviour
{
    [SerializeField] private float tumble;
    // Start is called before the first frame update
    void Start()
    {
        // Spin of random direction, with magnitude up to tumble; needs a Rigidbody on the same
        // object.
        GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;
    }

}
