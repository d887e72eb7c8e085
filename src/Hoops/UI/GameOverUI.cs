/*
 * Game over screen. LogicUpdate copies the final score into ScoreText, and OnReplay hands control
 * back to the object named "GameController". OnShare saves a screenshot and opens Android's share
 * chooser with a text message that includes the score.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Hoops.Data;
using Hoops.Model;
using Hoops.Game;
using Hoops.Ads;
using Hoops.Util;

namespace Hoops.UI
{
    public class GameOverUI : BaseUI
    {
        public Text ScoreText;

        public void OnReplay()
        {
            // Looked up by object name each time, so the controller must be named exactly
            // "GameController" in the scene.
            GameObject go = GameObject.Find("GameController");
            GameController ctrl = go.GetComponent<GameController>();
            ctrl.OnReplay();
        }

        /// <summary>
        /// Static, so it counts shares for the whole app session across instances and is not saved.
        /// </summary>
        private static int shareCount = 0;
        public void OnShare()
        {
            Application.CaptureScreenshot("screenshot.png");
            Debug.Log(Application.persistentDataPath);

            // Builds an ACTION_SEND intent through Unity's Java bridge, which only works on an
            // Android player.
            var intentClass = new AndroidJavaClass("android.content.Intent");
            var intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            var uriClass = new AndroidJavaClass("android.net.Uri");
            var uri = new System.Uri(Path.Combine(Application.persistentDataPath, "screenshot.png"));
            var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", uri.AbsoluteUri);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Animalring");
            // The shared text takes the score from the label, so LogicUpdate must have run first
            // for it to be current.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Format("OMG! I got {0} points in Animalring http://animalring.example", ScoreText.text));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            
            var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share via"));

            shareCount++;
            // Only the first three shares are reported. Share 1 sends "Share1" as both a
            // first-time and a retention event, shares 2 and 3 send only a retention event, and
            // later ones send nothing.
            if(shareCount<4)
            {
                string nameStr = "Share" + shareCount.ToString();

                // First Retention
                if(shareCount==1)
                    Galnovik.IGAWHelper.Instance.firstTimeExperience(nameStr, null);

                // Retention
                Galnovik.IGAWHelper.Instance.retention(nameStr, null);
            }
        }

        public void LogicUpdate(GameModel model)
        {
            ScoreText.text = model.Score.ToString();
        }
    }
}
