// Stand-in for AudioSource, AudioClip and UnityEngine.Audio.AudioMixer: they keep their settings; no sound (a one-shot stops after its clip length).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        private bool m_Playing;
        private float m_StartTime;
        private int m_StartFrame;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing)
                {
                    return false;
                }
                if (loop || Time.frameCount == m_StartFrame)
                {
                    return true;
                }
                return clip != null && Time.time - m_StartTime < clip.length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
            m_StartFrame = Time.frameCount;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position, float volume)
        {
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }
    }
}
