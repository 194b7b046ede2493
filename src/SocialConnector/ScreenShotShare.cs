/*
 * Captures the screen to a PNG and waits until the file exists. It then shares the file with a
 * language-dependent hashtag text and re-enables the control canvas through SystemManager.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace SocialConnector
{
    public class ScreenShotShare : MonoBehaviour
    {
        public static ScreenShotShare Instance;


        void Awake()
        {
            // The most recently awakened instance is the one reachable through Instance.
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }

        public void StartScreenShot()
        {
            StartCoroutine(_Share());
        }



        public IEnumerator _Share()
        {
            string imgPath = Application.persistentDataPath + "/image.png";
            // Deleting first makes the wait below detect the new capture rather than an old file.
            File.Delete(imgPath);
            ScreenCapture.CaptureScreenshot("image.png");
            // Polls once per frame, with no timeout, for the file at persistentDataPath.
            while (!File.Exists(imgPath))
            {
                yield return null;
            }

            string imgCommit = " #SAKURA_School_Simulator ";
            if (Localize.Instance.CurrentLanguage == "Japanese")
            {
                imgCommit = " #サクラスクールシミュレーター ";
            }

            string url = string.Empty;
            SocialConnector.Share(imgCommit, url, imgPath);
            SystemManager.Instance.SousaCanvasActive(true);
        }
    }
}
