/*
 * Alternates the attached Text between red and blue, flipping once t has gathered more than two
 * seconds of frame time, and forces font size 28 every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class Blink : MonoBehaviour
{
    public Text txt;
    bool change = true;
    float t;

    // Use this for initialization
    void Start()
    {
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        txt.fontSize = 28;
        t += Time.deltaTime;
        if (t > 2)
        {
            change = !change;
            t = 0;
        }
        if (change)
        {
            txt.color = Color.red;
        }
        else
        {
            txt.color = Color.blue;
        }

    }
}
