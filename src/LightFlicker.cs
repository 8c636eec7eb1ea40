/*
 * After 0.15 s it dims the light to 5 and deactivates the object; t isn't reset, so reactivating
 * the object hides it again at once.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour
{
    float t;
    Light light1;
    void Start()
    {
        light1 = GetComponent<Light>();

    }

    void FixedUpdate()
    {
        t += Time.fixedDeltaTime;
        if (t > 0.15)
        {
            light1.intensity = 5;
        }
        if (t > 0.15)
        {
            gameObject.SetActive(false);
        }
        
    }
}
