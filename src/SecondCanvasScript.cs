/*
 * Grows a UI image up to unit scale. Once a name is entered, it stores the name on the game
 * manager, shows the instructions and the start button, and removes the input field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondCanvasScript : MonoBehaviour
{
    public GameObject nameinput;
    public Transform image;
    public Text instructionTxt;
    public Text startBtnTxt;
    MyGameManager manager;
    public GameObject startBtn;
    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<MyGameManager>();
    }

    void FixedUpdate()
    {
        
        if (image.localScale.x < 1)
        {
            // Each step adds fixedDeltaTime, so a scale of 0.5 reaches 1 in about 0.5 s; the last
            // step can pass 1 slightly.
            image.localScale = new Vector2(image.localScale.x + Time.fixedDeltaTime, image.localScale.y + Time.fixedDeltaTime);
        }
        
    } 

    public void NameInput()
    {
        if (nameinput.GetComponent<InputField>().text != "")
        {
            manager.playerName = nameinput.GetComponent<InputField>().text;
        }
        // Halving the scale starts the growth in FixedUpdate again.
        image.localScale = image.localScale * 0.5f;
        instructionTxt.text=   nameinput.GetComponent<InputField>().text +" 滑动移动和拍摄的按钮！";
        startBtn.SetActive(true);
        startBtnTxt.text = "开始" + nameinput.GetComponent<InputField>().text;
        Destroy(nameinput);
    }
}
