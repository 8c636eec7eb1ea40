/*
 * Toggles the attached Light on and off every time seconds, 0.05 by default, counting down frame
 * time in a never-ending coroutine started by Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{

    private float timer;

    public float time = 0.05f;

    void Start()
    {
        timer = time;
        StartCoroutine("Flicker");
    }

    IEnumerator Flicker()
    {
        while (true)
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
            // The do-while always yields at least one frame, so a zero or negative time toggles
            // once per frame.
            do
            {
                timer -= Time.deltaTime;
                yield return null;
            } while (timer > 0);
            timer = time;
        }
    }
}
