/*
 * Keeps a static Instance for a help panel that starts hidden; Show activates it and calls
 * SystemManager.ShowCF2Canvas(false).
 */
using UnityEngine;

public class CanvasHelpManager : MonoBehaviour {
    public static CanvasHelpManager Instance;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SystemManager.Instance.ShowCF2Canvas(false);
    }
}
