/*
 * Keeps this object at a fixed offset from target. The offset is taken from both positions in
 * Start and reapplied every frame.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform target;
    //player object
    private Vector3 offSet;
    void Start()
    {
        offSet = transform.position - target.transform.position;
    }

    void Update()
    {
        transform.position = offSet + target.transform.position;
    }
}
