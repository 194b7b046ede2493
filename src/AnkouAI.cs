/*
 * Drives a creature that reacts to a tagged character entering its trigger: it chases the
 * character, hops onto its head bone and clings there until it is released or killed.
 * OnTriggerEnter picks the Target and head bone, and FixedUpdate advances a state machine held in
 * isMode. CheckCanAttackDistance and EatHeadCheck move the creature between Chase, JumpReady,
 * Jumping and EatHead. While attached, it is parented to the head with its rigidbody fully frozen
 * and its box collider made a trigger; RigidbodyON undoes this. Animation follows through
 * AnimeSet, and zero health sends it into a physics-driven fall.
 */
using UnityEngine;

public partial class AnkouAI : MonoBehaviour
{
    public enum Mode
    {
        None,
        Idle,
        Sleep,
        Die,
        Seach,
        Chase,
        Attack,
        Goto,
        Defend,
        Guard,
        Runaway,
        Rotate,
        JumpReady,
        Jumping,
        EatHead,
    }
    /// <summary>
    /// Sent to the Animator as the integer parameter "State" by ordinal, so reordering the entries
    /// changes which animation plays (Idle is 0, Eat is 5).
    /// </summary>
    public enum Anime
    {
        Idle,
        Walk,
        JumpReady,
        Jump,
        EatHead,
        Eat,
    }
    [SerializeField] private Mode isMode;
    private Anime isAnime;
    private Animator m_Animator = null;
    private Rigidbody m_Rigidbody = null;
    private BoxCollider m_BoxCollider = null;
    private SphereCollider m_SphereCollider = null;
    private CapsuleCollider m_CapsuleCollider = null;
    private Opsive.ThirdPersonController.Health m_Health;

    /// <summary>
    /// Head bone of the current target, looked up on trigger entry; when it is null, movement and
    /// the attach check use the Target's own transform instead.
    /// </summary>
    [SerializeField] private Transform Head_T;
    [SerializeField] private HumanBodyBones HeadBone = HumanBodyBones.Head;
    /// <summary>
    /// Base speed in units per second; Chase moves at twice this (0.4) and Jumping at thirty times
    /// it (6).
    /// </summary>
    private float Speed = 0.2f;
    private bool isDie = false;
    private float DieAnimeCnt = 0;
    /// <summary>
    /// Parent captured in Awake so RigidbodyON can detach the creature from a head it was clinging
    /// to.
    /// </summary>
    private Transform ParentTrm;

    /// <summary>
    /// Retarget cooldown in seconds; new triggers are ignored while it is above zero.
    /// </summary>
    private float TargetChangeWait;
    public bool Started=false;


    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_BoxCollider = GetComponent<BoxCollider>();
        m_SphereCollider = GetComponent<SphereCollider>();
        m_CapsuleCollider = GetComponent<CapsuleCollider>();
        m_Health = GetComponent<Opsive.ThirdPersonController.Health>();
        ParentTrm = transform.parent;
        Started = true;
    }
    /// <summary>
    /// Reverses the death state: clears the flag and timer, turns the Animator back on and unlocks
    /// every rigidbody axis.
    /// </summary>
    public void ResetDeath()
    {
        this.isDie = false;
        DieAnimeCnt = 0;
        if (m_Animator != null)
        {
            this.m_Animator.enabled = true;
        }
        AnimeSet(Anime.Walk);
        if (m_Rigidbody != null)
        {
            this.m_Rigidbody.constraints = RigidbodyConstraints.None;
        }
    }

    void FixedUpdate()
    {
        // The death branch replaces all behaviour each step. It detaches once, then after more
        // than 0.5 s of fixed steps (26 steps at 0.02 s) disables the Animator, flips the body 180
        // degrees on z and pushes it up; this happens only once, because the Animator is then off.
        if (m_Health.CurrentHealth <= 0)
        {
            if (!isDie)
            {
                isDie = true;
                RigidbodyON();
            }
            if (isDie && m_Animator.enabled)
            {
                DieAnimeCnt += Time.deltaTime;
                if (DieAnimeCnt > 0.5f)
                {
                    m_Animator.enabled = false;
                    transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 180));
                    m_Rigidbody.AddForce(new Vector3(0, 20, 0));
                }            

            }
            return;
        }

        // With no target nothing moves, and the TargetChangeWait countdown at the end is skipped
        // as well.
        if (Target == null)
        {
            return;
        }
        // Dropping below -10 local y puts the creature back at height 1, keeping x and z.
        if (this.transform.localPosition.y < -10)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 1, this.transform.localPosition.z);
        }
        // Rotate turns 5 degrees per step and finishes once the signed angle to the target's
        // heading falls below -0.2 degrees; it then blocks gameplay input on this object and
        // invokes CheckComplite.
        if (isMode == Mode.Rotate)
        {
            AnimeSet(Anime.Walk);
            transform.Rotate(new Vector3(0, -5, 0));
            Vector3 nowRotationY = transform.eulerAngles;
            if (Mathf.DeltaAngle(nowRotationY.y, Target.transform.eulerAngles.y) < -0.2f)
            {
                Debug.Log("RotateToTargetRotation Complite " + this.name);
                isMode = Mode.None;
                Opsive.ThirdPersonController.EventHandler.ExecuteEvent<bool>(this.gameObject, "OnAllowGameplayInput", false);
                Invoke("CheckComplite", 0);
            }
            // Runs on every Rotate step, so the mode is replaced by Chase or JumpReady on the
            // first step.
            CheckCanAttackDistance();
        }
        if (isMode == Mode.Chase)
        {
            AnimeSet(Anime.Walk);
            Vector3 position = Vector3.MoveTowards(transform.position, Target.transform.position, Time.deltaTime * Speed * 2);
            transform.position = position;
            transform.LookAt(Target.transform);

            CheckCanAttackDistance();
        }

        // JumpReady only starts its animation and parks the mode at None; the switch to Jumping is
        // made by the Jumping method.
        if (isMode == Mode.JumpReady)
        {
            isMode = Mode.None;
            AnimeSet(Anime.JumpReady);
        }
        // Leaps toward the head at 6 units/s (0.12 per 0.02 s step) and attaches once within
        // reach; a miss here keeps it jumping.
        if (isMode == Mode.Jumping)
        {
            Vector3 position;
            if (Head_T != null)
            {
                position = Vector3.MoveTowards(transform.position, Head_T.position, Time.deltaTime * Speed * 30);
            }
            else
            {
                position = Vector3.MoveTowards(transform.position, Target.transform.position, Time.deltaTime * Speed * 30);
            }
            transform.position = position;
            transform.LookAt(Target.transform);
           

            EatHeadCheck(false);    
        }
        // An untriggered box collider means RigidbodyON has released the creature, so it re-tests
        // reach and chases on a miss. Otherwise it is pinned each step at a fixed offset and tilt
        // in the head's local space.
        if (isMode == Mode.EatHead)
        {
            if (!m_BoxCollider.isTrigger)
            {
                EatHeadCheck(true);
            }
            this.transform.localPosition = new Vector3(-0.002f, 0.195f, -0.08f);
            this.transform.localRotation = Quaternion.Euler(new Vector3(100.2f, 0, 0));
        }
        // Counts down only on steps that get past the death and no-target returns.
        TargetChangeWait -= Time.deltaTime;
    }

    private void Jumping()
    {
        isMode = Mode.Jumping;
        AnimeSet(Anime.Jump);
    }

    /// <summary>
    /// Attaches when the squared distance to the head (or to Target when there is no head) is under
    /// 0.5, about 0.71 units. Attaching parents the creature to that transform, freezes all six
    /// rigidbody axes, makes the box a trigger, swaps the sphere collider for the capsule and
    /// enters EatHead.
    /// </summary>
    void EatHeadCheck(bool chaseIfMissed)
    {
        bool l_HeadChk = false;
        if (Head_T != null)
        {
            Vector3 dist = transform.position - Head_T.transform.position;
            if (dist.sqrMagnitude < 0.5f)
            {
                l_HeadChk = true;
            }
        }
        if (Head_T == null)
        {
            Vector3 dist = transform.position - Target.transform.position;
            if (dist.sqrMagnitude < 0.5f)
            {
                l_HeadChk = true;
            }
        }
        if (l_HeadChk)
        {
            if (Head_T != null)
            {
                transform.SetParent(Head_T.transform);
            }
            else
            {
                transform.SetParent(Target.transform);
            }
            // RigidbodyON tests for this exact six-axis mask to tell that the creature is
            // attached.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            m_BoxCollider.isTrigger = true;
            m_SphereCollider.enabled = false;
            m_CapsuleCollider.enabled = true;
            this.isMode = Mode.EatHead;
            AnimeSet(Anime.EatHead);
        }
        else
        {
            // Jumping passes false so a miss keeps the leap going; the EatHead re-check and
            // EatHeadCheckT pass true to fall back to Chase.
            if (chaseIfMissed)
            {
                this.isMode = Mode.Chase;
            }
        }

    }

    private void EatHeadCheckT()
    {
        EatHeadCheck(true);
    }

    /// <summary>
    /// A squared distance above 2.0 (about 1.41 units) keeps chasing, and anything at or below it
    /// prepares a jump. For example, 1.2 units away gives 1.44, so the mode becomes JumpReady.
    /// </summary>
    void CheckCanAttackDistance()
    {
        Vector3 dist = transform.position - Target.transform.position;
        if (dist.sqrMagnitude > 2.0f)
        {
            this.isMode = Mode.Chase;
        }
        else
        {
            this.isMode = Mode.JumpReady;
        }
    }

    void AnimeSet(Anime aID)
    {
        this.isAnime = aID;
        if (m_Animator != null)
        {
            this.m_Animator.SetInteger("State", (int)aID);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isDie)
        {
            return;
        }

        // While eating, or within a second of the last target pick, new contacts cannot retarget
        // it.
        if (isMode == Mode.EatHead || TargetChangeWait > 0)
        {
            return;
        }
        // Only the three character tags count, and only if the other object has a Health above
        // zero.
        if (other.tag == "Player" || other.tag == "Character 1" || other.tag == "Character 2")
        {
            Opsive.ThirdPersonController.Health h = other.gameObject.GetComponent<Opsive.ThirdPersonController.Health>();
            if (h == null || h.CurrentHealth <= 0)
            {
                return;
            }
            Target = other.gameObject;
            // Reads the bone from the target's Animator; a null bone selects the Target fallback
            // in movement and attach checks.
            Head_T = other.gameObject.GetComponent<Animator>().GetBoneTransform(HeadBone);
            isMode = Mode.Chase;
            RigidbodyON();
            // Starts the one-second retarget cooldown.
            TargetChangeWait = 1.0f;
        }
    }

    /// <summary>
    /// Releases the creature into physics. It reparents to the original parent, turns a full freeze
    /// into a rotation-only freeze, enables gravity and dynamics, drops the capsule collider and
    /// makes the box solid again, which the EatHead branch reads as a release.
    /// </summary>
    public void RigidbodyON()
    {

        transform.SetParent( ParentTrm);
        if (m_Rigidbody.constraints == (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ))
        {
            m_Rigidbody.constraints = RigidbodyConstraints.None;
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }

        m_Rigidbody.useGravity = true;
        m_Rigidbody.isKinematic = false;
        m_CapsuleCollider.enabled = false;
        m_BoxCollider.isTrigger = false;
    }


}
