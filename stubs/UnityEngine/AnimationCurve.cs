// Stand-in for UnityEngine.AnimationCurve and Keyframe: keys with flat tangents, evaluated by Hermite interpolation, clamped at the ends.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                {
                    Keyframe k0 = keys[i - 1];
                    Keyframe k1 = keys[i];
                    float s = (time - k0.time) / (k1.time - k0.time);
                    float h = s * s * (3f - 2f * s);
                    return k0.value + (k1.value - k0.value) * h;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
