/*
 * Serializable holder for the mute flag and the BGM, SE and voice levels; Reset restores the
 * defaults.
 */
using System;

// 計算を簡易にするためfloat型なのは我慢する

[Serializable]
public class SoundVolume
{
    public bool mute = false;
    public float bgm = 0.7f;
    public float se = 1;
    public float voice = 1;

    public void Reset()
    {
        bgm = 0.7f;
        se = 1;
        voice = 1;
        mute = false;
    }
}
