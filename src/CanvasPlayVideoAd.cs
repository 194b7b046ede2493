/*
 * The window that offers a video ad before a game starts. It remembers which start was asked for
 * (0 = new game, 1 = load from the title, 2 = start from character making) until its play button
 * reads it back.
 */
using UnityEngine;

public class CanvasPlayVideoAd : MonoBehaviour
{
    public static CanvasPlayVideoAd Instance;

    private int startNum = 0;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public int GetInt()
    {
        return startNum;
    }

    public void SetInt(int i)
    {
        startNum = i;
    }
}
