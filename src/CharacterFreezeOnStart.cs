/*
 * Puts a character into a configurable frozen state on its first Update, then disables itself.
 * Each flag switches a part off (rigidbody motion, controller, Animator, AI, IK, render check) or
 * turns one on (mesh, generic animation, collider, maximum friction). The AI, render-check and
 * collider changes are delayed with Invoke, so they take effect about a second after the freeze.
 */
using Opsive.ThirdPersonController;
using UnityEngine;


public class CharacterFreezeOnStart : MonoBehaviour
{
    [SerializeField] private bool ColliderONAfterStart = false;
    [SerializeField] private bool AnimatorOFF = true;
    [SerializeField] private bool RigidbodyCCOFF = true;
    [SerializeField] private bool RigidbodyOFF = true;
    [SerializeField] private bool AIOFF = true;
    [SerializeField] private bool RigidbodyFreeze = true;//full-freeze 
    [SerializeField] private bool IsRenderOFF = false;
    [SerializeField] private bool MeshON = false;
    [SerializeField] private bool GenericAnimeON = false;
    [SerializeField] private string GenericAnimeBase = string.Empty;
    [SerializeField] private string GenericAnimeUpper = string.Empty;
    [SerializeField] private bool CharacterIK_OFF = false;
    [SerializeField] private bool MaxFriction = false;
    private Animator m_Animator;
    private RigidbodyCharacterController m_RigidbodyCC;
    private Rigidbody m_Rigidbody;
    private CharacterAI m_CharacterAI;
    private IsRendered m_IsRendered;
    private CapsuleCollider m_CapsuleCollider;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_RigidbodyCC = GetComponent<RigidbodyCharacterController>();
        m_CharacterAI = GetComponent<CharacterAI>();
        m_IsRendered = GetComponentInChildren<IsRendered>();
        m_CapsuleCollider = GetComponent<CapsuleCollider>();
    }
    /// <summary>
    /// While the AI is scheduled to stop, its loopWait is held at 100 until AI_OFFInvoke zeroes it
    /// and disables the AI one second after Freeze.
    /// </summary>
    private void Start()
    {
        if (AIOFF)
        {
            m_CharacterAI.loopWait = 100;
        }
    }
    /// <summary>
    /// Runs once: Freeze on the first frame, then the component turns itself off; Invoked methods
    /// still fire while it is disabled.
    /// </summary>
    void Update()
    {
        Freeze();
        enabled = false;
    }

    public void Freeze()
    {
        if (RigidbodyFreeze)
        {
            m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        if (RigidbodyCCOFF)
        {
            m_RigidbodyCC.enabled = false;
        }
        if (AIOFF)
        {
            Invoke("AI_OFFInvoke", 1);
        }
        if (IsRenderOFF)
        {
            Invoke("IsRenderOFFInvoke", 1.1f);
        }
        if (MeshON)
        {
            m_CharacterAI.Mesh.SetActive(true);
        }
        // GenericAnimeON below re-enables the Animator, overriding AnimatorOFF.
        m_Animator.enabled = !AnimatorOFF;
        if (ColliderONAfterStart)
        {
            Invoke("CoiiderONInvoke", 1.0f);
        }
        // The call goes to the controller even when RigidbodyCCOFF disabled it just above.
        if (GenericAnimeON)
        {
            m_Animator.enabled = true;
            m_RigidbodyCC.TryStartGenericAnime(GenericAnimeBase, GenericAnimeUpper, false, true);
        }
        if (CharacterIK_OFF)
        {
            GetComponent<CharacterIK>().enabled = false;
        }
        if (MaxFriction)
        {
            m_RigidbodyCC.SetPhysicMaterialMaxFriction();
        }
    }
    void AI_OFFInvoke()
    {
        m_CharacterAI.loopWait = 0;
        m_CharacterAI.enabled = false;
    }
    /// <summary>
    /// Restores the capsule collider one second after Freeze when ColliderONAfterStart is set.
    /// </summary>
    void CoiiderONInvoke()
    {
        m_CapsuleCollider.enabled = true;
    }
    void IsRenderOFFInvoke()
    {
        m_IsRendered.enabled = false;
    }
}
