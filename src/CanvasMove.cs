/*
 * Drifts this object up and forward in world space for its first 20 seconds of physics time, then
 * rests; once past 22 seconds it clears txt and shows secondCanvas on every step.
 */
using UnityEngine;
using UnityEngine.UI;
public class CanvasMove : MonoBehaviour
{
    public float verticalSpeed = 110f;
    public float forwardSpeed = 147;
    public Text txt;
    float t;
    public GameObject secondCanvas;
    void Start()
    {

    }

    void FixedUpdate()
    {
       
            t += Time.fixedDeltaTime;
        if (t< 20)
        {
            transform.Translate(Vector3.up * Time.fixedDeltaTime * verticalSpeed + Vector3.forward * Time.fixedDeltaTime * forwardSpeed, Space.World);
        }
        if (t>22)
        {
            txt.text = "";
            secondCanvas.SetActive(true);
        }
       
    }
}
