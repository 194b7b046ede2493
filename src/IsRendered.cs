/*
 * Pauses a character while its renderer is off screen and brings it back when a camera sees it
 * again. Awake finds the Animator on the parent or grandparent, caches the controller, physics,
 * navigation, ability and IK components on that object, and hands itself to CharacterStatus.
 * OnBecameInvisible turns off the Animator, LookAtIK and controller, lets the NavMeshAgent move
 * the body at four times its speed, and pins the rigidbody. OnBecameVisible undoes these steps and
 * restores the speed saved in SpdBU. Ragdolled or dead characters are left as they are in both
 * directions, except that a dead one seen again is forced into ragdoll.
 */
using UnityEngine;

using UnityEngine.AI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using RootMotion.FinalIK;

[DisallowMultipleComponent]
public partial class IsRendered : MonoBehaviour
{
    [Multiline]
    public string text;

    /// <summary>
    /// Set true by OnBecameVisible and false by OnBecameInvisible; AnimatorStopAfterStart reads it
    /// so that a character already on screen is not stopped.
    /// </summary>
    public bool _isRendered = false;
    bool RootMotion = true;

    public bool SpeedDownOnAnimatorStop = true;
    /// <summary>
    /// Gates both the freeze in OnBecameInvisible and the restore in OnBecameVisible; with it
    /// false, a visibility change only updates _isRendered.
    /// </summary>
    public bool AnimatorStop = false;
    public bool StopAnimatorAfterStart = false;
    bool InVisibleOnStartDummy = true;

    [SerializeField] public bool DummyReplace = false;
    [SerializeField] UnityEngine.Animator m_Animator;
    [SerializeField] RigidbodyCharacterController m_RigidbodyCC;

    public bool BoneScriptAnimeON;
    public bool isNavMesh;

    private NavMeshAgent m_NavMeshAgent = null;
    private NavMeshAgentBridge m_NavMeshAgentBridge = null;
    private Rigidbody m_Rigidbody = null;
    CharacterStatus m_CharaStatus = null;
    private BoneScriptAnimation m_BoneScriptAnimation;
    private Health m_Health;
    private CapsuleCollider m_CapsureCollider;
    Swim m_Swim;
    CharacterAI m_CharacterAI;
    LookAtIK m_LookAtIK;
    RagdollGenerater m_RagdollGenerater;
    Sit m_Sit;
    Sleep m_Sleep;
    Ride m_Ride;
    /// <summary>
    /// Holds the agent speed from before OnBecameInvisible multiplied it; it is zero until the
    /// first hide, and OnBecameVisible writes it back only when it is above zero.
    /// </summary>
    float SpdBU;

    CharacterFreezeOnStart m_CharaFreeze;

    void Awake()
    {
        // Cleared on every Awake, so any inspector value is discarded; the distance check in
        // OnBecameInvisible runs only if DummyReplace is set true later.
        DummyReplace = false;

        // The component lookups run only when one of the stop modes is on; otherwise only the
        // CharacterStatus fallback below runs.
        if ( AnimatorStop|| StopAnimatorAfterStart )
        {
            if (m_Animator == null)
            {
                // The Animator is taken from the parent, else from the grandparent; every
                // component below is read from that same object.
                m_Animator = transform.parent.gameObject.GetComponent<UnityEngine.Animator>();
                if (m_Animator == null)
                {
                    m_Animator = transform.parent.parent.gameObject.GetComponent<UnityEngine.Animator>();
                }

                m_RigidbodyCC = m_Animator.gameObject.GetComponent<RigidbodyCharacterController>();
                if (m_RigidbodyCC != null)
                {
                    RootMotion = m_RigidbodyCC.UseRootMotion;
                    m_Swim = m_RigidbodyCC.GetComponent<Swim>();
                }
            }

            if (m_Animator != null)
            {
                m_Character = m_Animator.gameObject;
                m_CharaStatus = m_Animator.gameObject.GetComponent<CharacterStatus>();

                m_Health = m_Animator.gameObject.GetComponent<Health>();
                m_Sit = m_Animator.gameObject.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>();
                m_Sleep = m_Animator.gameObject.GetComponent<Opsive.ThirdPersonController.Abilities.Sleep>();
                m_Ride = m_Animator.gameObject.GetComponent<Opsive.ThirdPersonController.Abilities.Ride>();

                m_Rigidbody = m_Animator.gameObject.GetComponent<Rigidbody>();
                m_CapsureCollider = m_Animator.gameObject.GetComponent<CapsuleCollider>();

                m_BoneScriptAnimation = m_Animator.gameObject.GetComponent<BoneScriptAnimation>();
                m_NavMeshAgentBridge = m_Animator.gameObject.GetComponent<NavMeshAgentBridge>();

                m_NavMeshAgent = m_Animator.gameObject.GetComponent<NavMeshAgent>();
                m_CharacterAI = m_Animator.gameObject.GetComponent<CharacterAI>();

                // Turns on navigation mode when the agent is enabled at Awake; OnBecameInvisible
                // repeats this check when the character hides.
                if (m_NavMeshAgent != null && m_NavMeshAgent.enabled)
                {
                    isNavMesh = true;
                }

                m_RagdollGenerater = m_Animator.gameObject.GetComponent<RagdollGenerater>();
                m_LookAtIK = m_Animator.gameObject.GetComponent<LookAtIK>();

                if (m_CharaStatus)
                {
                    m_CharaStatus.SetIsRendered(this);
                }

                m_CharaFreeze = m_Animator.gameObject.GetComponent<CharacterFreezeOnStart>();
            }
        }

        if (m_CharaStatus == null)
        {
            m_CharaStatus = GetComponentInParent<CharacterStatus>();
        }

        if (m_CharaStatus != null)
        {
            // The body renderer is read from this object, so this component belongs on the body
            // mesh whose visibility fires the callbacks.
            m_CharaStatus.m_SkinnedMeshBody = GetComponent<SkinnedMeshRenderer>();

            // スカートにCharaStatusがないのでここに
            if (m_CharaStatus.Sex == 1)
            {
                // Finds the skirt among the body mesh's siblings by that exact name; if there is
                // no match, m_SkinnedMeshSkirt is left unchanged.
                Transform tran = m_CharaStatus.m_SkinnedMeshBody.gameObject.transform.parent.Find("Skirt");
                if (tran != null)
                {
                    m_CharaStatus.m_SkinnedMeshSkirt = tran.GetComponent<SkinnedMeshRenderer>();
                }
            }
        }
        if (StopAnimatorAfterStart)
        {
            // After 2 seconds the character is frozen, unless it has become visible by then.
            Invoke("AnimatorStopAfterStart", 2.0f);
        }
    }

    void Start()
    {
        // ダミー置き換えの可視状態チェック
        if (InVisibleOnStartDummy && DummyReplace)
        {
            Invoke("SetDummyReplace", 0.5f);
        }
    }

    void AnimatorStopAfterStart()
    {
        if (_isRendered)
        {
            return;
        }

        if (m_Character != null)
        {
            // Sends an Opsive event that turns off gameplay input before the animator and
            // controller are switched off.
            EventHandler.ExecuteEvent<bool>(m_Character, "OnAllowGameplayInput", false);
        }

        m_Animator.enabled = false;

        // In navigation mode the rigidbody becomes kinematic and the collider is turned off, so
        // physics cannot move the stopped body.
        if (isNavMesh)
        {
            m_NavMeshAgentBridge.enabled = false;
            m_Rigidbody.isKinematic = true;
            m_CapsureCollider.enabled = false;
        }

        if ( m_RigidbodyCC != null)
        {
            m_RigidbodyCC.enabled = false;
        }

    }

    void OnBecameVisible()
    {
        // A disabled component leaves both _isRendered and the character untouched.
        if (!this.enabled) { return; }

        _isRendered = true;

        // A ragdolled or dead character gets neither its animator nor its controller back.
        if ((m_RagdollGenerater != null && m_RagdollGenerater.isRagDoll) || (m_Health!=null && m_Health.CurrentHealth <= 0))
        {
            if (m_Health != null && m_Health.CurrentHealth <= 0 && m_RagdollGenerater != null)
            {
                // A dead body that is still animated or not yet ragdolled is pushed into ragdoll
                // now.
                if ( m_RagdollGenerater.isRagDoll==false || m_Animator.enabled == true)
                {
                    Debug.LogWarning(name + " 幽霊死体の復元ラグ対応");
                    m_RagdollGenerater.RagdollON();
                }
            }
            return;
        }

        if (AnimatorStop)
        {
            Debug.Log(m_Animator.name + " OnBecameVisible 戻す");

            m_Animator.enabled = true;

            // The agent comes back only if it kept a path; with updatePosition false it does not
            // write the transform, and nextPosition is synced to where the body stands now.
            if (isNavMesh && m_NavMeshAgent.hasPath)
            {
                m_NavMeshAgent.updatePosition = false;

                m_NavMeshAgent.enabled = true;

                // Example: a speed of 2 was raised to 8 while hidden; the saved 2 is written back
                // here.
                if (SpdBU > 0)
                {
                    m_NavMeshAgent.speed = SpdBU;
                }

                if ( m_NavMeshAgent.hasPath == true)
                {
                    m_NavMeshAgent.nextPosition = m_Character.gameObject.transform.position;//ラグドール復帰で使用
                }
            }

            if (m_RigidbodyCC != null)
            {
                // ここでアニメ動作（ボーンスクリプト）ならrigidbodyCCは元に戻さないように
               if ( m_BoneScriptAnimation != null && m_BoneScriptAnimation.enabled == true)
                {
                    return;
                }

                // IsRenderedFace can deactivate the AI root, so it is turned back on before the
                // controller resumes.
                if (m_CharacterAI.Root.activeSelf == false)
                {
                    m_CharacterAI.Root.SetActive(true);
                }
                m_RigidbodyCC.enabled = true;
                if (m_NavMeshAgent != null && m_NavMeshAgent.enabled)
                {
                    m_NavMeshAgentBridge.enabled = true;
                }
                m_Rigidbody.isKinematic = false;
                m_CapsureCollider.enabled = true;
                m_CapsureCollider.isTrigger = false;
                // While sitting, riding or sleeping, the ability's own rigidbody setup is kept;
                // otherwise gravity returns and the final constraint is rotation only, which
                // clears the Y-position freeze set on hide.
                if (m_Sit != null && m_Sit.IsActive == true)
                {

                }
                else
                {
                    if (m_Ride != null && m_Ride.IsActive == true)
                    {

                    }
                    else
                    {
                        if (m_Sleep != null && m_Sleep.IsActive == true)
                        {

                        }
                        else
                        {
                            m_Rigidbody.useGravity = true;
                            m_Rigidbody.constraints = RigidbodyConstraints.None;
                            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                        }
                    }
                }
            }
        }
    }

    bool SetDummyReplace()
    {
        return false;
    }

    void OnBecameInvisible()
    {
        if (!this.enabled) { return; }

        _isRendered = false;

        // Adds the absolute X and Z differences from SystemManager's Mx and Mz; for example,
        // differences of 20 and 15 give 35, which is over 30, so LookAtIK is switched off.
        if (DummyReplace == true)
        {
            float PX = SystemManager.Instance.Mx - this.transform.position.x;
            float PZ = SystemManager.Instance.Mz - this.transform.position.z;

            PX = Mathf.Abs(PX);
            PZ = Mathf.Abs(PZ);
            if (PX + PZ > 30)
            {
                // 非表示の時はＩＫスクリプトはいらん、首回りやられるので
                if (m_LookAtIK != null)
                {
                    m_LookAtIK.enabled = false;
                }
                if (SetDummyReplace() == true)
                {
                    return;
                }

            }
        }

        // A ragdoll keeps its physics untouched while hidden.
        if (m_RagdollGenerater != null && m_RagdollGenerater.isRagDoll)
        {
            return;
        }

        if (AnimatorStop)
        {
            m_Animator.enabled = false;

            if (m_LookAtIK != null)
            {
                m_LookAtIK.enabled = false;
            }

            if (m_RigidbodyCC != null)
            {
                m_RigidbodyCC.enabled = false;
            }

            if (m_NavMeshAgent != null && m_NavMeshAgent.enabled)
            {
                isNavMesh = true;
            }

            if (isNavMesh)
            {
                // The agent is snapped to the current position and then given updatePosition, so
                // while the bridge is off the agent itself moves the transform along its path.
                m_NavMeshAgent.updatePosition = false;

                m_NavMeshAgentBridge.enabled = false;

                m_NavMeshAgent.nextPosition = transform.position;
                m_NavMeshAgent.updatePosition = true;

                // The speed is saved, raised to at least 1, then multiplied by four: 0.5 becomes 1
                // and then 4, and 3 becomes 12.
                SpdBU = m_NavMeshAgent.speed;
                if (m_NavMeshAgent.speed < 1)
                {
                    m_NavMeshAgent.speed = 1.0f;
                }
                m_NavMeshAgent.speed = m_NavMeshAgent.speed * 4;

                // Unless the character is swimming, it stops, cannot rotate or change height, and
                // loses its collider; the Y freeze keeps it from dropping once the collider is
                // gone.
                if ( m_Swim == null || m_Swim.IsActive == false)
                {
                    m_Rigidbody.velocity = Vector3.zero;
                    m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;
                    m_CapsureCollider.enabled = false;
                }
            }
        }
    }

}
