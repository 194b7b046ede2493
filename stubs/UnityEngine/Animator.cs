// Stand-in for Animator and its types: parameters, layer weights and the last played state are kept; bones are found by name; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1
    }

    public enum HumanBodyBones
    {
        Hips = 0,
        LeftUpperLeg = 1,
        RightUpperLeg = 2,
        LeftLowerLeg = 3,
        RightLowerLeg = 4,
        LeftFoot = 5,
        RightFoot = 6,
        Spine = 7,
        Chest = 8,
        Neck = 9,
        Head = 10,
        LeftShoulder = 11,
        RightShoulder = 12,
        LeftUpperArm = 13,
        RightUpperArm = 14,
        LeftLowerArm = 15,
        RightLowerArm = 16,
        LeftHand = 17,
        RightHand = 18,
        LeftEye = 21,
        RightEye = 22,
        UpperChest = 54
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorCullingMode cullingMode;
        public int layerCount = 1;
        private readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
        private readonly Dictionary<int, string> m_States = new Dictionary<int, string>();

        public void SetInteger(string name, int value)
        {
            m_Ints[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            m_LayerWeights[layerIndex] = weight;
        }

        public void Play(string stateName, int layer = -1)
        {
            m_States[layer < 0 ? 0 : layer] = stateName;
        }

        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            return FindBone(transform, humanBoneId.ToString());
        }

        private static Transform FindBone(Transform parent, string bone)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == bone || child.name.EndsWith(":" + bone))
                {
                    return child;
                }
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform found = FindBone(parent.GetChild(i), bone);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
