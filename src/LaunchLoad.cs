/*
 * Shows a loading screen and loads the wsimulator scene in the background. Start picks the
 * language label, shows the version and starts LoadData, which fills the slider and activates the
 * scene after two extra frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public partial class LaunchLoad : MonoBehaviour
{
    AsyncOperation async;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Text NowLoadText;
    int waitedFrames;
    [SerializeField]
    private Text VerText;
    public void Start()
    {
        System.GC.Collect();

        loadUI.SetActive(true);

        if (Localize.Instance.CurrentLanguage != "Japanese")
        {
            LocalizeText[0].SetActive(false);
            LocalizeText[1].SetActive(true);
        }
        else
        {
            LocalizeText[0].SetActive(true);
            LocalizeText[1].SetActive(false);
        }
        VerText.text = "Ver " + Application.version;
        StartCoroutine("LoadData");

        Debug.Log("LaunchLoad開始！！！！！！！！！！！！！！！！！！！！！！！！！！");
    }

    private IEnumerator LoadData()
    {
        async = SceneManager.LoadSceneAsync("wsimulator");

        // シーンの読み込みが終わってもすぐにシーンは切り替わらないように
        async.allowSceneActivation = false;

        // With activation held back, progress stops at 0.9 and isDone stays false, so the loop
        // ends when progress divided by 0.9 brings the slider to 1.
        while (!async.isDone && slider.value < 1f)
        {
            // 0.9f が世界共通
            slider.value = Mathf.Clamp01(async.progress / 0.9f);
            yield return null;

        }

        Debug.Log("1");
        NowLoadText.text = "Load Complete";


        System.GC.Collect();
        // waitedFrames starts at 0, so two frames pass before activation.
        while (waitedFrames < 2)
        {
            waitedFrames++;
            yield return null;
        }
        Debug.Log("2");

        async.allowSceneActivation = true;
        NowLoadText.text = "稍等...";


    }
}
