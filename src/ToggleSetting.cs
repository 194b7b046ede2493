/*
 * Applies settings toggles to engine time, light, frame rate or SystemManager state. Each handler
 * reads the Toggle on this same GameObject, so the script must sit on the toggle it serves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSetting : MonoBehaviour
{
    #region ON・OFF切り替え

    /// <summary>
    /// スロー表示のON・OFF
    /// </summary>
    public void OnToggleSlow()
    {
        bool check = GetComponent<Toggle>().isOn;
        if (check == false)
        {
            // maximumDeltaTime caps how far one frame advances game time: at 0.04 a 100 ms frame
            // advances only 40 ms, while at 0.2 it advances the full 100 ms.
            Time.maximumDeltaTime = 0.04f;
        }
        else
        {
            Time.maximumDeltaTime = 0.2f;
        }
    }



    public void OnToggleShadow()
    {
        bool check = GetComponent<Toggle>().isOn;
        if (check == false)
        {
            SystemManager.Instance.m_light.shadows = LightShadows.None;
        }
        else
        {
            SystemManager.Instance.m_light.shadows = LightShadows.Hard;
        }
    }

    public void OnToggleFPS30()
    {
        bool check = GetComponent<Toggle>().isOn;
        if (check == false)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }
    }

    public void OnToggleDebug_AnimatorOFF()
    {
        bool check = GetComponent<Toggle>().isOn;
        // isOn is written straight to enabled, so a checked toggle turns the Animator and
        // AnimatorMonitor on and an unchecked one turns them off.
        SystemManager.Instance.m_Character.GetComponent<Animator>().enabled = check;
        SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.AnimatorMonitor>().enabled = check;
    }

    public void OnToggleFPS_Visible()
    {
        bool check = GetComponent<Toggle>().isOn;
        SystemManager.Instance.FPS_Visible(check);
    }

    public void OnToggleAutoDistance_Visible()
    {
        bool check = GetComponent<Toggle>().isOn;
        SystemManager.Instance.AutoDistance = check;
    }

    public void OnToggleViewJoyStickON()
    {
        bool check = GetComponent<Toggle>().isOn;
        SystemManager.Instance.CF2_LookJoySickONOFF( check );
    }

    #endregion
}
