using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

  /// <summary>
  /// Player ship driven by touch drag. It also types a warning one character at a time and switches
  /// the spawner on once the text has finished and a pause has passed.
  /// </summary>
  public class MachineGunShoot : MonoBehaviour
    {
    public Slider slider;
    public float speed = 10f;
    public int health = 100;
    public float tiltSpeed = 10f;
    public float playerClapm = 20f;
    public float playerVerticalClamp = 5f;
    public float rotationSpeed = 5f;
    public float angleZ = 25f;
    public Text WarningText;
    public GameObject Spawner;
    public float t=0; float x; float z;float az;
    public int n = 0, c = 0, characters;
    string Message;
    private int width;
    private float xPos;
    private float ypos;
        // Start is called before the first frame update
        void Start()
        {
        width = Screen.width;
        TypeMsg("Caution!!\nAstroid Belt Ahead!!!");
    }


        // Update is called once per frame
        void Update()
        { slider.value = health;
        t += Time.deltaTime;
        // One character is appended roughly every 0.1 s of game time. Resetting t only when a
        // character is added lets t keep growing after the last one.
        if (t > 0.1f)
        {
            c++;
            // The bound on n stops indexing past the end of Message, so no character is read
            // beyond its length.
            if (n < c && n <= characters - 1)
            {
                WarningText.text += Message[n];
                n++;
                t = 0;

            }
        }
        // t is reset to 0 on each typed character, so it passes 3 s only about 3 s after the last
        // character. From then on, every frame clears the text and enables the spawner again.
        if (t > 3f)
        {
            WarningText.text = "";
            Spawner.SetActive(true);
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase==TouchPhase.Moved )
            {

                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                // The drag delta is in screen pixels and is scaled by step time and speed. For
                // example, 20 px * 0.02 * 10 moves 4 units.
                transform.Translate(touchDeltaPosition.x * Time.fixedDeltaTime * speed, touchDeltaPosition.y * Time.fixedDeltaTime * speed, 0);
                // x is clamped to playerClapm, y to playerVerticalClamp, and z is forced to 0, which
                // keeps the ship on one plane.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, -playerClapm, playerClapm), Mathf.Clamp(transform.position.y, -playerVerticalClamp, playerVerticalClamp), 0);

            }
        }

    }

    public void TakeDamage()
    {
        health -= 5;
    }

    IEnumerator Hold(float secs)
    {
        yield return new WaitForSeconds(secs);
    }

    public void ContinueAfterVideo()
    {

    }

    /// <summary>
    /// Restarts the typewriter. Message must be set before Update next indexes it.
    /// </summary>
    public void TypeMsg(string msg)
    {
        t = 0;
        n = 0;
        characters = msg.Length;
        
        Message = msg;
    }

}
