/*
 * Scene change with a fade: LoadScene darkens the screen over the given seconds, loads the scene,
 * then clears the screen over the same time. The manager survives scene loads; Instance creates it
 * on first use when no scene placed one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
    private static FadeManager instance;
    public static FadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("FadeManager");
                instance = obj.AddComponent<FadeManager>();
            }
            return instance;
        }
    }

    [SerializeField]
    private Image fadeImage;
    [SerializeField]
    private Color fadeColor = new Color(0f, 0f, 0f, 1f);

    private float fadeAlpha = 0f;
    private bool isFading = false;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string scene, float interval)
    {
        // A request made while the screen darkens is dropped, so a double tap loads only once; the next scene may
        // ask for its own load while it clears.
        if (isFading)
        {
            return;
        }
        StartCoroutine(TransScene(scene, interval));
    }

    private IEnumerator TransScene(string scene, float interval)
    {
        isFading = true;
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start < interval)
        {
            SetAlpha((Time.realtimeSinceStartup - start) / interval);
            yield return null;
        }
        SetAlpha(1f);

        SceneManager.LoadScene(scene);
        isFading = false;

        start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start < interval)
        {
            SetAlpha(1f - (Time.realtimeSinceStartup - start) / interval);
            yield return null;
        }
        SetAlpha(0f);
        isFading = false;
    }

    private void SetAlpha(float alpha)
    {
        fadeAlpha = Mathf.Clamp01(alpha);
        if (fadeImage != null)
        {
            fadeImage.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, fadeAlpha);
        }
    }
}
