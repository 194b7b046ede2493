/*
 * The ragdoll of a character. RagdollSet builds the ragdoll on this character's bones from a
 * template (rigid bodies and colliders on the bones of the same names). RagdollON lets the body
 * fall: the animator and the controller stop and the bone bodies become physical. A ragdoll with
 * a time gets up after that many seconds; any ragdoll gets up once the character is alive again
 * (a dead one stays down until it is respawned). RagdollCount counts the seconds spent down, and
 * RagdollFreeze pins a dead body where it lies. The Reset methods put the bones back on the root.
 */
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController;

public class RagdollGenerater : MonoBehaviour
{
    /// <summary>
    /// The template the ragdoll was built from; a copy of this character is given the same one.
    /// </summary>
    public GameObject RagdollCopy;
    public bool isRagDoll = false;
    /// <summary>
    /// Set by RagdollFreeze: the body no longer moves.
    /// </summary>
    public bool isRagDollDestroy = false;
    public float RagdollCount = 0f;

    private Animator m_Animator;
    private RigidbodyCharacterController m_Controller;
    private Health m_Health;
    private Transform m_Hips;
    private List<Rigidbody> m_Bones = new List<Rigidbody>();
    private Transform[] m_PoseTransforms = new Transform[0];
    private Vector3[] m_PosePositions = new Vector3[0];
    private Quaternion[] m_PoseRotations = new Quaternion[0];
    private float m_RecoverTime = 0f;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Controller = GetComponent<RigidbodyCharacterController>();
        m_Health = GetComponent<Health>();
        if (m_Animator != null)
        {
            m_Hips = m_Animator.GetBoneTransform(HumanBodyBones.Hips);
        }
        SavePose();
        CollectBones();
    }

    void Update()
    {
        if (!isRagDoll)
        {
            return;
        }
        RagdollCount += Time.deltaTime;
        bool alive = m_Health == null || m_Health.CurrentHealth > 0;
        if (alive && (m_RecoverTime <= 0f || RagdollCount >= m_RecoverTime))
        {
            RagdollOFF();
        }
    }

    public void RagdollSet(GameObject ragdoll)
    {
        RagdollCopy = ragdoll;
        if (ragdoll == null)
        {
            return;
        }
        Rigidbody[] parts = ragdoll.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < parts.Length; i++)
        {
            Transform bone = FindDeep(transform, parts[i].name);
            if (bone == null)
            {
                continue;
            }
            Rigidbody rb = bone.GetComponent<Rigidbody>();
            if (rb == null)
            {
                rb = bone.gameObject.AddComponent<Rigidbody>();
            }
            rb.mass = parts[i].mass;
            rb.isKinematic = !isRagDoll;
            Collider col = parts[i].GetComponent<Collider>();
            if (col != null && bone.GetComponent<Collider>() == null)
            {
                bone.gameObject.AddComponent(col.GetType());
            }
        }
        CollectBones();
    }

    public void RagdollON(float time = 0f)
    {
        isRagDoll = true;
        isRagDollDestroy = false;
        RagdollCount = 0f;
        m_RecoverTime = time;
        if (m_Animator != null)
        {
            m_Animator.enabled = false;
        }
        if (m_Controller != null)
        {
            m_Controller.enabled = false;
        }
        SetBonesKinematic(false);
    }

    public void RagdollFreeze()
    {
        SetBonesKinematic(true);
        isRagDollDestroy = true;
    }

    /// <summary>
    /// Brings the body (the hips) back onto the root, as it stood before it fell.
    /// </summary>
    public void ResetRootPosition()
    {
        int i = System.Array.IndexOf(m_PoseTransforms, m_Hips);
        if (i >= 0)
        {
            m_Hips.localPosition = m_PosePositions[i];
        }
    }

    /// <summary>
    /// Puts every bone back to the pose it had when the character was made.
    /// </summary>
    public void ResetTransform()
    {
        for (int i = 0; i < m_PoseTransforms.Length; i++)
        {
            if (m_PoseTransforms[i] != null)
            {
                m_PoseTransforms[i].localPosition = m_PosePositions[i];
                m_PoseTransforms[i].localRotation = m_PoseRotations[i];
            }
        }
    }

    /// <summary>
    /// Clears the sideways offset of the hips, so the body stands straight above the root.
    /// </summary>
    public void ZeroHipTransform()
    {
        if (m_Hips != null)
        {
            m_Hips.localPosition = new Vector3(0f, m_Hips.localPosition.y, 0f);
        }
    }

    private void RagdollOFF()
    {
        isRagDoll = false;
        isRagDollDestroy = false;
        RagdollCount = 0f;
        m_RecoverTime = 0f;
        SetBonesKinematic(true);
        ResetRootPosition();
        if (m_Animator != null)
        {
            m_Animator.enabled = true;
        }
        if (m_Controller != null)
        {
            m_Controller.enabled = true;
        }
    }

    private void SetBonesKinematic(bool kinematic)
    {
        for (int i = 0; i < m_Bones.Count; i++)
        {
            if (m_Bones[i] != null)
            {
                m_Bones[i].isKinematic = kinematic;
            }
        }
    }

    private void CollectBones()
    {
        m_Bones.Clear();
        if (m_Hips != null)
        {
            m_Bones.AddRange(m_Hips.GetComponentsInChildren<Rigidbody>());
        }
    }

    private void SavePose()
    {
        if (m_Hips == null)
        {
            return;
        }
        m_PoseTransforms = m_Hips.GetComponentsInChildren<Transform>();
        m_PosePositions = new Vector3[m_PoseTransforms.Length];
        m_PoseRotations = new Quaternion[m_PoseTransforms.Length];
        for (int i = 0; i < m_PoseTransforms.Length; i++)
        {
            m_PosePositions[i] = m_PoseTransforms[i].localPosition;
            m_PoseRotations[i] = m_PoseTransforms[i].localRotation;
        }
    }

    private static Transform FindDeep(Transform parent, string boneName)
    {
        if (parent.name == boneName)
        {
            return parent;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform found = FindDeep(parent.GetChild(i), boneName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
