/*
 * Plays one flash and switches itself off: red at intensity 10 after 0.2 s, white at 15 after 0.4
 * s; at 0.5 s t resets, so enabling it again replays the flash.
 */
using UnityEngine;

public class FlashingLight : MonoBehaviour
{
    float t;
    Light light1;
    void Start()
    {
        light1 = GetComponent<Light>();

    }

    void FixedUpdate()
    {
       t +=  Time.fixedDeltaTime;
        if (t > 0.2)
        {
            light1.intensity = 10;
            light1.color = Color.red;
        }
        if (t > 0.4)
        {
            light1.color = Color.white;
            light1.intensity = 15;
        }
        if (t > 0.5)
        {
            t = 0;
            GetComponent<FlashingLight>().enabled = false;
        }
        
    }
}
