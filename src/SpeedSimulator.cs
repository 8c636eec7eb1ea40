/*
 * Resets the object to initialScale, then stretches its z by SpeedofSimulation per second until it
 * is destroyed at 0.5 s; with the defaults, z grows from 1 to about 6.
 */
using UnityEngine;

    public class SpeedSimulator : MonoBehaviour
    { 
    public Vector3 initialScale = new Vector3(0.3f, 0.3f, 1);
        public int SpeedofSimulation = 10;
    private void Start()
    {
        Destroy(this.gameObject,0.5f);

        transform.localScale = initialScale;
    }

    void Update()
        {
            transform.localScale += Vector3.forward * Time.deltaTime * SpeedofSimulation;
        }
    }
