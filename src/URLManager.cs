/*
 * Keeps a single URLManager alive across scene loads and forwards OpenURL to Application.OpenURL.
 */
using UnityEngine;

public class URLManager : MonoBehaviour
{
    static URLManager instance;
    /// <summary>
    /// Finds an existing URLManager in the scene on first use. When none exists, it logs an error
    /// and returns null.
    /// </summary>
    public static URLManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (URLManager)FindObjectOfType(typeof(URLManager));

                if (instance == null)
                {
                    Debug.LogError(typeof(URLManager) + "is nothing");
                }
            }
            return instance;
        }
    }
    void Awake()
    {
        // A later copy finds the first one through Instance and destroys its own GameObject, so
        // only the first survives scene loads.
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    public void OpenURL(string URL)
    {
        Application.OpenURL(URL);
    }
}
