/*
 * When a character's face comes into view, brings the character back if its hips have drifted from
 * the root, and deactivates the AI root if the mesh is off. Awake gathers the Animator, ragdoll,
 * AI, status and controller from the parents and caches the humanoid hips bone.
 */
using UnityEngine;

using UnityEngine.AI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;

[DisallowMultipleComponent]
public class IsRenderedFace : MonoBehaviour
{

    private UnityEngine.Animator m_Animator;
    RagdollGenerater RagdollG = null;
    CharacterAI m_CharacterAI = null;
    CharacterStatus m_CharacterStatus = null;

    Transform GrooveTrm;

    RigidbodyCharacterController m_RigidCC;

    void Awake()
    {
        m_Animator = transform.GetComponentInParent<UnityEngine.Animator>();
        if (m_Animator == null)
        {
            Debug.LogError("Animator取得失敗");
        }
        RagdollG = transform.GetComponentInParent<RagdollGenerater>();
        m_CharacterAI = transform.GetComponentInParent<CharacterAI>();
        m_CharacterStatus = transform.GetComponentInParent<CharacterStatus>();
        GrooveTrm = m_Animator.GetBoneTransform(HumanBodyBones.Hips);

        m_RigidCC = transform.GetComponentInParent<RigidbodyCharacterController>();
    }
    private void OnBecameVisible()
    {
        // A ragdolled character is left alone.
        if (!RagdollG.isRagDoll)
        {
            if (m_CharacterAI.Mesh.activeSelf == true)
            {
                // A hips local X or Z beyond ±0.5 triggers the restore: X 0.7 does, while X 0.3
                // with Z -0.2 does not.
                float TX = GrooveTrm.localPosition.x;
                float TZ = GrooveTrm.localPosition.z;

                if (TX < -0.5 || TX > 0.5 || TZ < -0.5 || TZ > 0.5)
                {
                    m_CharacterAI.CharaView(true);
                    m_RigidCC.enabled = true;
                }
            }
            else
            {
                // A hidden mesh takes its AI root down with it; IsRendered turns the root back on
                // when it restores the controller.
                m_CharacterAI.Root.SetActive(false);
            }
        }
    }

    void AnimatorOFF()
    {
        // With CullUpdateTransforms, the Animator stops writing bone transforms while it is off
        // screen.
        m_Animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
    }
}
