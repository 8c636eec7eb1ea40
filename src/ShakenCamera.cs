using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakenCamera : MonoBehaviour
{
    public float t = 0.1f;
    public Vector3 shake = new Vector3(0.5f, 0, 0);
    public bool shakeCam = false;

    void FixedUpdate()
    {
        if (shakeCam == true)
        {
            StartCoroutine(PauseAwhile(t));
            shakeCam = false;
        }
    }

    IEnumerator PauseAwhile( float t)
    {
        // One of the 24 offsets a physics step; an even count brings the camera back where it was.
        for(int i = 0; i < 24; i++)
        {
            Shake();
            shake = -shake;
            yield return new WaitForFixedUpdate();
        }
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
