using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakenCamera : MonoBehaviour
{
    public float t = 0.1f;
    public Vector3 shake = new Vector3(0.5f, 0, 0);
    public bool shakeCam = false;
    float g;

    void FixedUpdate()
    {
        if (shakeCam == true)
        {
            // All 24 offsets run in one step; the coroutine does not delay them, and an even count
            // makes them cancel.
            for(int I = 0; I < 24; I++)
            {
                Shake();
                shake = -shake;
                StartCoroutine(PauseAwhile(t));
            }
            shakeCam = false;
        }
    }

    IEnumerator PauseAwhile( float t)
    {
        yield return new WaitForFixedUpdate();
    }

    void Shake()
    {
        transform.position += shake;
    }

    public void StartShake()
    {
        shakeCam = true;
    }
}
