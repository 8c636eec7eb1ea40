/*
 * Drives the player ship: it types a warning one character at a time, then clears it and enables
 * the spawner once the timer passes 2 after the last character. Touch drags move the ship within
 * clamped x and y and tilt it. FlickerRed and Shudder supply hit effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestPlayerMove : MonoBehaviour
{public AudioSource r2D2Sound;
    public float speed = 10f;
    public float tiltSpeed = 0.01f;
    public float playerClapm = 20f;
    public float playerVerticalClamp = 5f;
    public float rotationSpeed = 5f;
    string Message = "关卡1_星体带前方 ";
    Vector3 tiltRight = new Vector3(10, 0, 0);
    Vector3 tiltUp = new Vector3(0, 0, 10);
    Vector3 currentEulerAngles;

    public UnityEngine.UI.Slider slider;

    


    public UnityEngine.UI.Text WarningText;
    public GameObject Spawner; 
    public float t = 0; 
    public int n = 0, c = 0;
    public UnityEngine.UI.Text scoreTxt; int characters;float s=0;
    public GameObject pointLight;
    private int width;
    private float xPos;
    private float ypos;
    private float x;
    private float z;
    void Awake()
    {
        width = Screen.width;
    }
    // Start is called before the first frame update
    void Start()
    {

            TypeMsg(Message);
        
    }
    // Update is called once per frame
    void Update()
    {
        // The timer adds fixedDeltaTime on each rendered frame, so typing follows the frame count.
        // With a 0.02 step, a character appears every 4th frame and the text clears about 100
        // frames after the last one.
        t += Time.fixedDeltaTime;
        if (t > 0.075f)
        {
            c++;
            // c only grows and TypeMsg does not reset it, so n < c holds for a restarted message;
            // n <= characters - 1 stops typing at the end.
            if (n<c&&n<=characters-1)
            {
                WarningText.text += Message[n];
                n++;
                t = 0;
            }
        }
        if (t > 2)
        {
            WarningText.text = "";
            Spawner.SetActive(true);
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
           
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                transform.Translate(touchDeltaPosition.x * Time.fixedDeltaTime * speed*0.75f, touchDeltaPosition.y * Time.fixedDeltaTime * speed*0.75f, 0);
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, -playerClapm, playerClapm), Mathf.Clamp(transform.position.y, -playerVerticalClamp, playerVerticalClamp), 0);

                
                // This sets the whole rotation, so the x and y angles drop to 0. z becomes 100 ×
                // dx / width degrees: a 54 px drag on a 1080 px screen tilts the ship 5°.
                transform.eulerAngles = tiltUp*touchDeltaPosition.x/width * 10;
            }

        }
    }

    IEnumerator Hold(float secs)
    {
        yield return new WaitForSeconds(secs);
    }
   public void FlickerRed()
    {
        pointLight.GetComponent<FlashingLight>().enabled = true;
    }
    /// <summary>
    /// A coroutine: each position is held for 0.5 s before the next.
    /// </summary>
    public IEnumerator Shudder()
    { Vector3 startPosition = transform.position;
        // Six right-left cycles at 0.5 s per position take 6 s; it has to be run with
        // StartCoroutine.
        for (int i = 0; i < 6; i++) {

            transform.position = startPosition+Vector3.right;
            yield return Hold(0.5f);
            transform.position = startPosition+ Vector3.left;
            yield return Hold(0.5f);
        }
        transform.position = startPosition;
    }

    public void ContinueAfterVideo()
    {

    }

    public void TypeMsg(string msg)
    {     r2D2Sound.Play();
         t= 0;
        n = 0;
        characters = msg.Length;
        Message = msg;
    }

}
