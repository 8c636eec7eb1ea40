/*
 * Uploads the finished run's name and score to an online leaderboard and writes the downloaded
 * ranking into highscoresList, making rows that contain the player's name blink. Awake reads both
 * values from MyGameManager and starts the upload coroutine, which downloads again on success; a
 * download is also started at once. A successful download ends in FormatHighscores, which runs
 * after Start has blanked the slots because each request yields before it returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;

public class HighScore : MonoBehaviour
{
    public struct Highscore
    {
        public string username;
        public int score;

        public Highscore(string _username, int _score)
        {
            username = _username;
            score = _score;
        }
    }

    public InputField nameInput;
    public string userName = "飞行员";
    public MyGameManager manager;
    public int Score;
    public InputField playerNameInput;
    public Text[] highscoresList;
    public BrirevioSDKDemo adManager;
    private string[] items;

    private string highScores;

    private const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
    private const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
    private const string webURL = "http://dreamlo.com/lb/";

    /// <summary>
    /// CheckPlayerHighScore may switch Blink on for slots that already hold the name, but the loop
    /// after it switches every slot's Blink off, so only FormatHighscores leaves rows blinking.
    /// </summary>
    void Awake()
    {
        AddPlayerScore();
        DownloadHighscores();
        CheckPlayerHighScore();
        foreach (Text t in highscoresList)
        {
            t.GetComponent<Blink>().enabled = false;
        }
    }

    void Start()
    {
        foreach (Text t in highscoresList)
        {
            t.text = "";
        }
    }

    public void AddScore(string playerName, int totalScore)
    {
         AddScoreWithPipe(playerName, totalScore);
        
    }

    void AddScoreWithPipe(string playerName, int totalScore)
    {
        // Slashes and pipes are stripped because the name travels as a URL path segment and the
        // pipe reply splits fields on '|'.
        playerName = Clean(playerName);
        StartCoroutine(GetRequest("http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_CODE/add-pipe/" +
                       UnityWebRequest.EscapeURL(playerName) + "/" + totalScore.ToString()));
    }

    IEnumerator GetRequest(string url)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            // Request and wait for the desired page.
            yield return www.SendWebRequest();
            highScores = www.downloadHandler.text;
        }
    }
    
    public void GetPlayerName()
    {
        userName = playerNameInput.text;
    }

    public void AddPlayerScore()
    {
        manager = FindObjectOfType<MyGameManager>();
        // An empty manager name falls back to the default user name, which FormatHighscores later
        // matches against.
        if (manager.playerName != "")
        {
            userName = manager.playerName;
        }
        else
        {
            userName = "飞行员";
        }
        Score = manager.score;
        AddNewHighscore(userName, Score);
    }
    
    public void AddNewHighscore(string username, int score)
    {
        StartCoroutine(UploadNewHighscore(username, score));
    }

    IEnumerator UploadNewHighscore(string username, int score)
    {
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(username) + "/" + score);
        yield return www;

        // A successful upload triggers a fresh download so the list includes the new score;
        // failures are only logged.
        if (string.IsNullOrEmpty(www.error))
        {
            print("Upload Successful");
            DownloadHighscores();
        }
        else
        {
            print("Error uploading: " + www.error);
        }
    }

    public void DownloadHighscores()
    {
        // Started by name through Unity's string overload, which looks up the coroutine method on
        // this component.
        StartCoroutine("DownloadHighscoresFromDatabase");
    }

    IEnumerator DownloadHighscoresFromDatabase()
    {
        WWW www = new WWW(webURL + publicCode + "/pipe/");
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            FormatHighscores(www.text);
        }
        else
        {
            print("Error Downloading: " + www.error);
        }
    }

    void FormatHighscores(string textStream)
    {
        // Each non-empty line of the pipe reply is read as a name in field 0 and a score in field
        // 1; hsList interleaves them, so three entries give name, score, name, score, name, score.
        string[] entries = textStream.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        StartCoroutine(RefreshHighscores());
        List<string> hsList = new List<string>();
        foreach (string entry in entries)
        {
            string[] entryInfo = entry.Split('|');
            hsList.Add(entryInfo[0]);
            hsList.Add(entryInfo[1]);
            Debug.Log(entry);
        }
            int listLength;
            // listLength is the smaller of twice the entry count and the slot count: 3 entries
            // with 10 slots fill 6, and 8 entries fill all 10.
            if (entries.Length * 2 < highscoresList.Length)
        {
            listLength = entries.Length * 2;
        }
            else
            {
            listLength = highscoresList.Length;
            
             }
        for (int i = 0; i < listLength; ++i)
        {
            // Even slots show rank and name, for example i 4 gives "3. " plus the third name; odd
            // slots show that entry's score.
            if (i % 2 == 0)
            {
                    highscoresList[i].text = ((i / 2) + 1).ToString() + ". " + hsList[i];
                    // Matching is by substring, and a hit also blinks the following score slot.
                    if (highscoresList[i].text.Contains(userName))
                    {
                        highscoresList[i].GetComponent<Blink>().enabled = true;
                        highscoresList[i+1].GetComponent<Blink>().enabled = true;
                    }
            }
            else
            {
                highscoresList[i].text = hsList[i];
            }
            
            print(highscoresList[i] + ": " + highscoresList[i]);
        }
    }

    public void CheckPlayerHighScore()
    {
        // Stops one short of the end so the i + 1 score slot stays in range.
        for (int i = 0; i < highscoresList.Length - 1; ++i)
        {
            if (highscoresList[i].text.Contains(userName))
            {
                highscoresList[i].GetComponent<Blink>().enabled = true;
                    highscoresList[i + 1].GetComponent<Blink>().enabled = true;
                }
        }
    }

    IEnumerator RefreshHighscores()
    {
        while (true)
        {
            yield return new WaitForSeconds(30);
        }
    }

    private string Clean(string s)
    {
        s = s.Replace("/", "");
        s = s.Replace("|", "");
        return s;
    }

    private int CheckInt(string s)
    {
        int i = 0;
        int.TryParse(s, out i);
        return i;
    }
}
