/*
 * Applies volume slider values to the BGM, SE and voice mixer parameters and stores the raw slider
 * value in SoundManager's volume settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderSetting : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }


    public void OnSlideBGM(float vl)
    {
        // Lerp maps the slider's 0 to 1 onto -80 to 0, clamping outside that range, so 0.5 sends
        // -40.
        SoundManager.Instance.m_AudioMixer.SetFloat("BGMVolume", Mathf.Lerp(-80.0f, 0.0f, vl));
        SoundManager.Instance.volume.bgm = vl;
    }


    public void OnSlideSE(float vl)
    {
        SoundManager.Instance.m_AudioMixer.SetFloat("SEVolume", Mathf.Lerp(-80.0f, 0.0f, vl));
        SoundManager.Instance.volume.se = vl;
    }


    public void OnSlideVoice(float vl)
    {
        SoundManager.Instance.m_AudioMixer.SetFloat("VoiceVolume", Mathf.Lerp(-80.0f, 0.0f, vl));
        SoundManager.Instance.volume.voice = vl;
    }
}
