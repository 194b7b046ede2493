// Stand-in for PuppetMaster (RootMotion.Dynamics): the puppet components keep their references; no ragdoll physics.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public Animator targetAnimator;
    }

    public class BehaviourPuppet : MonoBehaviour
    {
        public PuppetMaster puppetMaster;
    }
}
