/*
 * Shares a screenshot with a score message. The button handler builds the text from the manager's
 * score and starts a coroutine, which saves the screen as a PNG in the temporary cache and hands
 * it to NativeShare.
 */
using com.brirevio.sdk;
using NativeShareNamespace;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

    public class ShareBtn : MonoBehaviour
    {
       public MyGameManager manager;
        public int score;string msg;
        public void TakeShotAndShare()
        {msg = "嗨！我得分：在银河战役中；你能做得更好吗 " + manager.score.ToString() + " 在银河战役中；你能做得更好吗? ";
            StartCoroutine(TakeScreenshotAndShare());
        }

        private IEnumerator TakeScreenshotAndShare()
        {
            // Waiting for the end of the frame lets ReadPixels read the fully rendered frame.
            yield return new WaitForEndOfFrame();

            Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            ss.Apply();

            // With a fixed file name, each share overwrites the previous file.
            string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
            File.WriteAllBytes(filePath, ss.EncodeToPNG());
      
            // To avoid memory leaks
            Destroy(ss);
             
            new NativeShare().AddFile(filePath)
                .SetSubject("Star Wars Game").SetText(msg)
                .SetCallback((result, shareTarget) => Debug.Log("Share result: " + result + ", selected app: " + shareTarget))
                .Share();
        }

 }
