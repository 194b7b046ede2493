/*
 * The "watch a video to unlock" window of the character-make screen. It only remembers which item
 * the window is about (kind and number); ButtonSetting unlocks it once the ad host reports success.
 */
using UnityEngine;

public class CanvasAdsUnlockManager : MonoBehaviour
{
    public enum Type
    {
        Cloth,
        Acce,
        Glasses,
        Hair,
    }

    public static CanvasAdsUnlockManager Instance;

    public int UnlockNum;
    public Type Unlocktype;

    void Awake()
    {
        Instance = this;
    }
}
