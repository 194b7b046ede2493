// Stand-in for Final IK (RootMotion.FinalIK): the IK components and solvers keep what is set on them; no bones are moved.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedChain
    {
        LeftArm,
        RightArm
    }

    public class IKEffector
    {
        public Vector3 position;
        public float positionWeight;
    }

    public class IKMappingLimb
    {
        public float maintainRotationWeight;
    }

    public class IKSolverAim
    {
        public Transform target;
        public Transform transform;

        public void Update()
        {
        }
    }

    public class IKSolverLookAt
    {
        public Transform target;
        public Transform head;
        public Transform[] spine;
        public Transform[] eyes;
        public Transform root;
        public float headWeight;
        public float eyesWeight;
        public float clampWeightHead;

        public void SetChain(Transform[] spine, Transform head, Transform[] eyes, Transform root)
        {
            this.spine = spine;
            this.head = head;
            this.eyes = eyes;
            this.root = root;
        }
    }

    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
        public Action OnPostUpdate;
        private readonly IKMappingLimb[] limbs = { new IKMappingLimb(), new IKMappingLimb() };

        public IKMappingLimb GetLimbMapping(FullBodyBipedChain chain)
        {
            return limbs[(int)chain];
        }

        // Solving moves nothing here; the post-update listeners still run.
        public void Update()
        {
            if (OnPostUpdate != null)
            {
                OnPostUpdate();
            }
        }
    }

    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }
}
