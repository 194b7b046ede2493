/*
 * Banner ad switch used by the character-make screen and the in-game menus. The banner is shown
 * and hidden through the Android host (AMenu); nothing is granted by it.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager Instance;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AdmobBannerShow()
    {
        if (AMenu.mInstance != null)
        {
            AMenu.mInstance.triggerBanner(false);
        }
    }

    public void AdmobBannerHide()
    {
        if (AMenu.mInstance != null)
        {
            AMenu.mInstance.triggerBanner(true);
        }
    }
}
