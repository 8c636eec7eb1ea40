/*
 * Each frame spins the object about a diagonal local axis and moves it forward along its own
 * facing, both scaled by frame time.
 */
using UnityEngine;

public class WngedEnemyMove : MonoBehaviour
{
    public float rotationSpeed = -5f;
    public float speedForward = 10f;
 
   
    void Update()
    {
        transform.Rotate((-Vector3.right + Vector3.forward) * Time.deltaTime * rotationSpeed);
        
        transform.Translate(Vector3.forward * Time.deltaTime * speedForward);
    }
}
