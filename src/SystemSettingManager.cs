/*
 * Applies settings chosen in the UI: SetFarClip changes the main camera's draw distance and
 * records it in SystemManager, and SetLookJoyStick sets a toggle's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemSettingManager : MonoBehaviour {
    public static SystemSettingManager Instance;

    public Text farCliptext;

    public Toggle LookJoyStickToggle;

    public bool CarON=true;

    private void Awake()
    {
        //シングルトン
        Instance = this;
    }

    public void SetFarClip(float far)
    {
        Camera.main.farClipPlane = far;
        SystemManager.DisplayDistance = far;

        // The label shows the camera's value with an "m" suffix, so 300 becomes "300m".
        Instance.farCliptext.text = Camera.main.farClipPlane + "m";

    }

    public void SetLookJoyStick(bool bl)
    {
        LookJoyStickToggle.isOn = bl;
    }

}
