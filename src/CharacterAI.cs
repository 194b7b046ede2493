/*
 * Runs the per-character AI of a Unity NPC from FixedUpdate. Each physics step it first checks
 * skip counters and distance culling. On the step whose rolling counter equals the character's ID,
 * it adds hunger and advances the CharacterAI_Time schedule. Then it either walks a waypoint list,
 * by NavMeshAgent or by direct RigidbodyCharacterController moves, or dispatches move modes such
 * as Defend, Attack, Chase, Goto and Runaway, then runs the current ActionMode. Work is queued in
 * nextMoveMode and nextActionMode, and CheckComplite either starts the queued work or reports
 * completion so the schedule can pick the next step. Trigger callbacks, damage and area alerts
 * fill the newest-first m_Attacker list and switch the character into attacking or fleeing; Awake
 * must have cached the components before StartMethod or any update runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;
using RootMotion.FinalIK;
using SWS;

//エネミー用のAIプログラム
[RequireComponent(typeof(UnityEngine.AI.NavMeshAgent))]
[RequireComponent(typeof(Opsive.ThirdPersonController.NavMeshAgentBridge))]
[DisallowMultipleComponent]
[RequireComponent(typeof(ChatEvent))]
[RequireComponent(typeof(CharacterStatus))]
public class CharacterAI : MonoBehaviour
{
    /// <summary>
    /// When true, Goto and Defend print their progress as chat bubbles through m_chatEvent.
    /// </summary>
    bool GotoLogON = false;
    /// <summary>
    /// Passed to CharacterAI_Time.Next on the first schedule tick and then cleared, so later ticks
    /// receive false unless AItimeUpdate forces true.
    /// </summary>
    public bool SkipStart = true;
    bool isConfuse = false;
    float ConfuseCnt;
    public enum Room
    {
        None,
        Class1_1,
        Class1_2,
        Class2_1,
        Class2_2,
        Class3_1,
        Class3_2,
        Ongaku,
        Bijutsu,
        Rika,
        Kateika,
        PC,
        Tosyo,
        Ground,
        Takkyu,
        TaiikuKan,
        Tennis,
        Pool,
        Classroom,
    }
    /// <summary>
    /// Room key used to ask ChairManager for a chair. It is only ever set by a name match and never
    /// reset to None here, so an earlier room stays in force until another title or waypoint name
    /// matches.
    /// </summary>
    public Room isRoom = Room.None;
    /// <summary>
    /// Schedule title. GetRoomFromAITitle scans it for room substrings, and the CheckTrophy action
    /// passes it to Enum.Parse as a Trophy.ID member name, which throws if the text is not one.
    /// </summary>
    public string AItitle = string.Empty;
    /// <summary>
    /// Long-term role. Defender, Attacker and Catcher make the trigger handlers react to contact.
    /// Defender also makes FixedUpdate call Defend every step, whatever the move mode.
    /// </summary>
    public enum PurposeMode { Defender, Attacker, Catcher, ShopMember, Teacher, Student, People, Patroller, None, Police }
    public PurposeMode isPurposeMode = PurposeMode.Student;
    public PurposeMode PurposeModeOriginal = PurposeMode.None;
    /// <summary>
    /// Movement state read by FixedUpdate. Switch it through ChangeMoveMode, which also runs the
    /// per-mode setup; writing isMoveMode directly skips that setup.
    /// </summary>
    public enum MoveMode { None, Idle, Sleep, Die, Seach, Chase, Attack, Goto, Defend, Guard, PathMotion, Return, Action, Itagaki, Goumon_Kousoku, SitMySeat, Runaway, GotoSeatAuto, Pannic, Stop, GotoHome, GotoClub,SitClubSeat }
    /// <summary>
    /// Current move state; None means idle until the schedule or a trigger assigns work.
    /// </summary>
    public MoveMode isMoveMode = MoveMode.None;
    /// <summary>
    /// Move state queued to start when the current one completes, either through CheckComplite or
    /// through the transitions at the end of FixedUpdate.
    /// </summary>
    public MoveMode nextMoveMode = MoveMode.None;
    /// <summary>
    /// Snapshot of isMoveMode taken in StartMethod and restored by Reset.
    /// </summary>
    public MoveMode MoveModeOriginal = MoveMode.None;
    /// <summary>
    /// Copied into Agent_Target at the end of FixedUpdate, but only while nextMoveMode is None; it
    /// is then cleared.
    /// </summary>
    public Transform nextTarget = null;
    public PurposeMode nextPurposeMode = PurposeMode.None;
    /// <summary>
    /// Seconds that waitcnt must exceed before Attack acts again. Attack lowers it to 0.5 after a
    /// successful item use.
    /// </summary>
    public float AttackWait = 0.3f;
    /// <summary>
    /// When true, StartMethod advances the schedule at once, and FixedUpdate also ticks on frame
    /// slot 1 in addition to the ID slot.
    /// </summary>
    public bool MobAItimeLoad = false;
    public int  iID;
    /// <summary>
    /// Time spent in Chase since the last forced attack. AllMove fires Attack each time it passes 2
    /// seconds.
    /// </summary>
    float AttackOnMovingCnt = 0f;


    /// <summary>
    /// Actions run by ActionCheck. Most are one-shot and end in CheckComplite. Talk, rotation,
    /// horse search and CheckAnkouClear stay active across steps until their own condition is met.
    /// </summary>
    public enum ActionMode
    {
        Stand, Sleep, Sit, Eat, Drink, Kiss, ShakeHands, Dance1, None, TalkNoGestures, Talk1, LookAt, RotateToTarget, RotateToTargetRotation,
        SleepDiss,ChangeSwim,ChangeGym,ChangeDougi,ChangeKendou,ChangeKyudou,
        ChangeTaisougi,ChangeSoccer,ChangeBasket,ChangeTennis,ChangeBaseBall,ChangeVolleyball,ChangeKickBoxing,ChangeSchoolWear1,ChangeBallet,
        ObjVisible,ObjVisibleAll,ObjUnVisible,ObjUnVisibleAll,DanceRotate,ResetAbility,UnVisibleMe,PC01,PC02,PC03,RotateN,RotateE,RotateS,RotateW,KabanOku,KabanToru,
        ColliderOff, ItagakiRemoveKokugo, ItagakiRemoveEigo, ItagakiRemoveSugaku, ItagakiRemoveAll,
        BaskeDribble1,BaskeDribble2,BaskeDribble3,BaseBall1,BaseBall2,BaseBall3,Tennis1,Tennis2,Tennis3,GetGotoSchool,GetSchool,GetLunch,GetAfterSchool,VisibleMe,CheckAnkouClear,AnkouReset,AnkouCookSet,CheckEat,SitNote,SitSleep,SitCheek,SitActionRandom,SitEatRandom,
        StopGenericAnime,Eat01,Eat02,Eat03,Eat04,Eat05,Eat_stand,Eat_standLoop,Drink_stand,
        Drink_standLoop,SearchHorse,ReadBook,RideHorse,SekkouzoPose,ChangeRikujo,GestureTalk1,BronzePose1,BronzePose2,Dancing,LookAtPlayer,TalkArmUp,TalkFrustrated,SetTargetPlayer,HoneoPose1,Ducking,CheckTrophy,Talk2HandsHip,TalkChangeAisatu,Danberu,ChangeAisatsu_AfterSchool,
        RotateN_Instant,RotateE_Instant,RotateS_Instant,RotateW_Instant,
    }
    public ActionMode isActionMode = ActionMode.None;
    public ActionMode nextActionMode = ActionMode.None;
    /// <summary>
    /// Seat for the next Sit action. The Sit action consumes it and sets it back to null; SitMySeat
    /// and SitClubSeat fill it.
    /// </summary>
    public SitObject SitEventObj;
    /// <summary>
    /// Bed handed to the Sleep ability when the Sleep action runs; when null, the ability keeps
    /// whatever object it already had.
    /// </summary>
    public SleepObject SleepEventObj;


    //主人が怒られてたらDefendHuman=trueにして
    public bool DefendHuman = false;
    /// <summary>
    /// Character being followed while defending. It is set by DefendStart, and
    /// ChangeMoveMode(Defend) takes it from Agent_Target.
    /// </summary>
    public GameObject DefendCharacter;
    /// <summary>
    /// When set, Return mode heads here instead of to DefendCharacter.
    /// </summary>
    public Transform DefendPoint;
    /// <summary>
    /// Defend starts looking for attackers only while this is true. OnTriggerExitMiddle clears it
    /// when DefendCharacter leaves the middle trigger.
    /// </summary>
    public bool DefendReturned = false;
    /// <summary>
    /// While true, FixedUpdate runs the waypoint block and returns before any move-mode dispatch,
    /// so Defend, Attack and AllMove do not run.
    /// </summary>
    public bool Patrol = false;
    public bool PatrolLoop = true;
    /// <summary>
    /// How waypoints are reached. The patrol block moves by Point or NavMesh, and NavMeshRandom is
    /// turned into NavMesh when a patrol starts.
    /// </summary>
    public enum PatrolMode { Point,NavMesh,Path,PointRandom,NavMeshRandom,Loop}
    public PatrolMode isPatrolMode = PatrolMode.NavMesh;
    /// <summary>
    /// Ordered waypoints. A null entry ends the route at that index, just as reaching the array
    /// length does.
    /// </summary>
    public Transform[] PatrolPoint;
    /// <summary>
    /// Index of the current waypoint; -1 means the patrol has not started yet. At the end of a
    /// non-looping route it is left one past the last reached point, which the Sit action relies
    /// on.
    /// </summary>
    [SerializeField] public int isPatroled = -1;
    /// <summary>
    /// Seconds to wait at each waypoint outside NavMesh mode. It is turned into a step count for
    /// loopWait; for example 10 s at a 0.02 s step gives 500 skipped steps.
    /// </summary>
    public float PatrolWait = 10f;
    /// <summary>
    /// A waypoint only counts as reached while this is zero or less.
    /// </summary>
    float PatrolCnt;
    /// <summary>
    /// Set when a non-looping route reaches its end; CheckComplite treats an ended patrol as
    /// finished work.
    /// </summary>
    [SerializeField] public bool PatrolEnd = false;
    /// <summary>
    /// Spline mover used for PathMotion. NavMeshSwitch and ChaseTriggerEnter stop it so it does not
    /// fight the agent.
    /// </summary>
    splineMove m_spmove;

    NavMeshAgentBridge m_naveMeshAgentBridge;
    UnityEngine.AI.NavMeshAgent m_Agent;
    Animator m_Animator;
    RigidbodyCharacterController m_RigidbodyCC;
    Rigidbody m_Rigidbody;
    CapsuleCollider m_CapsuleCollider;
    LookAtIK		m_LookAtIK;
    Opsive.ThirdPersonController.Integration.FinalIK.FinalIKControllerBridge m_FinalIKControllerBridge;
    BoneScriptAnimation m_BoneScriptAnimation;
    HumanBodyBones HeadBone = HumanBodyBones.Head;
    HumanBodyBones ChestBone = HumanBodyBones.Chest;
    Transform CharacterChestT;
    public bool UseSubTriggers = false;
    [HideInInspector] public Health m_Health;
    [SerializeField] Place NowPlace;
    [SerializeField] private CharacterStatus m_CharacterStatus;
    /// <summary>
    /// Seconds accumulated by Attack between attempts; it resets to zero after each attempt.
    /// </summary>
    [SerializeField] private float waitcnt = 0f;
    /// <summary>
    /// Shared destination for patrol, Goto, NavMesh pathing, attacking and the rotation actions.
    /// Many paths dereference it without a null check.
    /// </summary>
    public Transform Agent_Target;
    /// <summary>
    /// Last position sent to SetDestination by AllMove. It prevents re-pathing every step while the
    /// target stands still.
    /// </summary>
    Vector3 Agent_TargetPosOld;
    /// <summary>
    /// Recent attackers, newest at index 0. AttackerAdd shifts older entries toward the end and
    /// drops the fourth.
    /// </summary>
    public GameObject[] m_Attacker = new GameObject[4];
    /// <summary>
    /// Reference position for stuck detection. A move of more than 1 unit, summed over |dx| and
    /// |dz|, within the check interval counts as progress.
    /// </summary>
    Vector3 PositionSame;
    Collider hitCol;
    float StopAnimatorCnt;
    [SerializeField] private bool Initialized = false;
    bool BoneScriptAnimeAttached;
    ChatEvent m_chatEvent;
    /// <summary>
    /// Time spent in the current attack cycle. FixedUpdate keeps attacking instead of switching to
    /// a queued Chase while it is under 6 s, and Defend does the same under 5 s.
    /// </summary>
    [SerializeField] private float AttackTime;
    /// <summary>
    /// Time since PositionSame was last compared; the interval is 3 s in SamePositionCheck and 2 s
    /// in AllMove.
    /// </summary>
    float TimePositionSame;
    float distance;
    Transform m_Transform;
    [SerializeField] protected AnimationCurve m_ArriveRampDownCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f), new Keyframe(1f, 0.25f) });
    /// <summary>
    /// Scales RigidbodyCharacterController input in the direct-steering paths. It also sets the
    /// turn rate through Slerp's deltaTime*Speed*Speed factor and the kinematic fallback speed of
    /// Speed*4 units per second; for example 0.5 gives 2 units per second.
    /// </summary>
    [SerializeField] public float Speed = 0.5f;
    /// <summary>
    /// Speed saved by Itagaki at each board point; speed ramps back up to it by 0.1 per step.
    /// </summary>
    float Speedtmp = 0.5f;
    public bool CompliteNext = true;
    /// <summary>
    /// Localize chat keys shown one by one by the talk actions. TalkChangeAisatu uses entry 0 raw,
    /// without lookup.
    /// </summary>
    public string[] chatstr;
    public float chatDistance = 4f;
    IsRendered m_IsRendered;
    /// <summary>
    /// Set when a Return-mode defender touches a Point-tagged collider at Agent_Target's exact
    /// position. FixedUpdate switches to a queued PathMotion only after that.
    /// </summary>
    [SerializeField] bool NavReturned;
    /// <summary>
    /// Objects switched by the ObjVisible actions, and revealed one per waypoint index in Itagaki.
    /// </summary>
    [SerializeField] public GameObject[] GameObjects;
    /// <summary>
    /// Set when a route ends. FixedUpdate starts a queued Action move mode only once this is true.
    /// </summary>
    [SerializeField] public bool MoveComplite = false;
    /// <summary>
    /// Index of the next chatstr line; CheckComplite resets it to 0.
    /// </summary>
    public int ChatCnt;
    private float ChatWait;
    /// <summary>
    /// Nav_ fields mirror the agent's state each step for inspection. With Nav_DrawPath on, the
    /// current path is drawn by a LineRenderer that is added on first use.
    /// </summary>
    [SerializeField] bool Nav_DrawPath;
    [SerializeField] bool Nav_PathPending;
    [SerializeField] bool Nav_HasPath;
    [SerializeField] UnityEngine.AI.NavMeshPathStatus Nav_pathStatus;
    [SerializeField] bool Nav_UpdatePos;
    [SerializeField] int Nav_Corners;
    Vector3 Nav_NextPos;
    UnityEngine.AI.NavMeshPath Nav_Path;
    LineRenderer line;
    /// <summary>
    /// Set by DefendStart. The next patrol start forces NavMesh mode and clears it.
    /// </summary>
    public bool NavMeshFlag  = false;
    CharacterAI_Time m_CharacterAI_Time;
    public Sit m_Sit;
    public Sleep m_Sleep;
    /// <summary>
    /// Rolling counter from 0 to m_MaxCharacter inclusive. Hunger and schedule ticks run only when
    /// it equals the character ID; for example, with MaxCharacter 50 and ID 7 they run once every
    /// 51 fixed steps, spreading the load across characters.
    /// </summary>
    int frameCnt = 0;
    /// <summary>
    /// Number of FixedUpdate calls to skip entirely. The patrol sets it to 3 while waiting, or to
    /// PatrolWait converted to steps.
    /// </summary>
    public int loopWait = 0;
    RagdollGenerater m_RagdollGenerater;
    Generic m_Generic;
    /// <summary>
    /// Waypoint index remembered for the delayed ItagakiInvoke, because Itagaki has already
    /// advanced isPatroled by the time the Invoke fires.
    /// </summary>
    int ItagakiNum = 0;
    /// <summary>
    /// Hit buffer shared by AlertCol, SitSearchCol and SleepSearchCol, allocated on first use.
    /// OverlapSphereNonAlloc fills at most MaxBuffer entries, and any further hits are dropped.
    /// </summary>
    Collider[] Colbuffer;
    private const int MaxBuffer = 100;
    float WaitTimeTest;
    /// <summary>
    /// This character's own seat. KabanOku and KabanToru act only while it is set, and SitMySeat
    /// walks to it.
    /// </summary>
    SitObject m_MySeat;
    /// <summary>
    /// Seat currently in use. Desk props are spawned on it, and OnEnable re-seats the character
    /// there.
    /// </summary>
    public SitObject m_SittingSeat;
    /// <summary>
    /// Set once the Sit ability is active. OnEnable uses it to re-seat the character, and any
    /// ChangeMoveMode other than Action clears it.
    /// </summary>
    [SerializeField] public bool SitFlag;
    /// <summary>
    /// When set, the next trigger entry calls ActiveCol(false), which makes the body kinematic and
    /// the capsule a trigger. ColliderOff sets it every step.
    /// </summary>
    public bool SitDisableColFlag;
    /// <summary>
    /// Props spawned by actions. WillDestroyObjReset returns them to ObjectPool, so anything added
    /// here must be pool-managed.
    /// </summary>
    public List<GameObject> WillDestoryObj = new List<GameObject>();
    Transform KabanTrm;
    int m_MaxCharacter;
    AIAgent m_AIAgent;
    Opsive.ThirdPersonController.CharacterIK m_CharacterIK;
    Inventory m_Inventory;
    Collider MeleeWeaponCol;
    /// <summary>
    /// Object whose clothes are restored by ResetCloth and SleepDiss. The Change actions default it
    /// to this object when it is empty.
    /// </summary>
    public GameObject RestoreCloth;
    /// <summary>
    /// True while inside a WalkStop-tagged trigger. FixedUpdate then holds the character still and
    /// skips all movement.
    /// </summary>
    bool WalkStop;
    /// <summary>
    /// Makes the first Runaway call do the setup and later calls only track arrival. ChangeMoveMode
    /// clears it on every mode change.
    /// </summary>
    bool RunawayStartFlag = false;
    bool RunawayEndFlag = false;
    /// <summary>
    /// When true, distance culling is skipped and Mesh and Root stay as they are.
    /// </summary>
    public bool VisibleAlways = false;
    /// <summary>
    /// Set once a dead ragdoll is frozen. Culling then stops calling CharaView for this character.
    /// </summary>
    bool isDied;
    bool GotoNoNavMesh = false;
    /// <summary>
    /// Number of remaining AllMove steps that use direct Goto steering without retesting line of
    /// sight. ChangeMoveMode resets it to 0.
    /// </summary>
    int GotoCnt = 0;
    public bool ShootableWeaponFlag = false;
    public bool MeleeWeaponFlag = false;
    public bool HasWeapon = false;
    /// <summary>
    /// Degrees added per step by the compass rotation actions; the negative value turns the
    /// character the same way every time.
    /// </summary>
    float RotateAdd = -4f;
    /// <summary>
    /// While true, culling toggles Mesh and Root but does not call CharaView.
    /// </summary>
    [SerializeField] bool isCarDrive;
    [SerializeField] public bool isClothChanged = false;
    /// <summary>
    /// Seconds during which FixedUpdate only stops movement and returns. Eat and Drink set it to 3.
    /// </summary>
    [HideInInspector] public float StopTalkWait = 0f;
    /// <summary>
    /// Saved ChatEvent.ComeNearTalk while a talk action runs: -1 means nothing saved, 0 false, 1
    /// true.
    /// </summary>
    int ComeNearTalk_Original = -1;
    /// <summary>
    /// Child objects switched by distance culling. StartMethod finds them by fixed child names and
    /// throws if none of those names exists.
    /// </summary>
    public GameObject Mesh, Root;
    public bool WakeupON;
    /// <summary>
    /// Home position, in HomePoint's local space when one is set, otherwise the start position.
    /// </summary>
    public Vector3 WakeupPos;
    /// <summary>
    /// Set in StartMethod to 25200 plus a random whole number from 0 to 299, so it lies between
    /// 25200 and 25499.
    /// </summary>
    public float WakeupTime;
    public int WakeupDay = 0;
    /// <summary>
    /// Present only on the player-driven character. Awake uses it to set isPlayerChara, and Attack
    /// skips enabling CharacterIK when it is present.
    /// </summary>
    private ControlFreak2Input m_cf2input;
    /// <summary>
    /// While true, hunger ticks are skipped. Runaway sets it and DuckingOFF clears it.
    /// </summary>
    public bool isDucking = false;
    public bool isPlayerChara = false;
    Fall m_Fall;
	/// <summary>
	/// Select which follow branch Defend runs: vehicle, seat or bed. ChangeMoveMode(Defend) clears
	/// all three.
	/// </summary>
	public bool isDefendCharaDrive,isDefendCharaSit,isDefendCharaSleep = false;
    public bool isSleepDiss;
    
    /// <summary>
    /// Set by OnDisable. OnEnable only restores state once the object has been disabled at least
    /// once.
    /// </summary>
    public bool Disabled = false;

    /// <summary>
    /// Helper object created by StartMethod. Its LookAt gives the target rotation without turning
    /// the character itself, and Slerp then turns the character gradually toward it.
    /// </summary>
    GameObject tmptrm;
    Vector3 pos;
    /// <summary>
    /// Each mood particle is instantiated at most once. HideParticle only deactivates it, so the
    /// null checks in CheckMoodParticle stop later spawns of the same particle.
    /// </summary>
    GameObject m_ParticleAnger;
    GameObject m_ParticleFun;
    GameObject m_ParticleHeart;

    /// <summary>
    /// Caches sibling components. Generic and Fall are fetched through m_RigidbodyCC, so a
    /// RigidbodyCharacterController is required. The presence of ControlFreak2Input marks the
    /// player character. Everything else in this class assumes these references are filled before
    /// Start.
    /// </summary>
    void Awake()
    {
        iID = gameObject.GetInstanceID();
        m_Inventory = GetComponent<Inventory>();
        m_CharacterIK = GetComponent<Opsive.ThirdPersonController.CharacterIK>();
        m_AIAgent = GetComponent<AIAgent>();
        m_Sit = GetComponent<Sit>();
        m_Sleep = GetComponent<Sleep>();
        m_CharacterAI_Time = GetComponent<CharacterAI_Time>();
        m_CharacterStatus = GetComponent<CharacterStatus>();
        if (m_CharacterStatus != null)
        {
            if (m_CharacterStatus.MySeat != null)
            {
                m_MySeat = m_CharacterStatus.MySeat;
            }
        }
        m_spmove = GetComponent<splineMove>();
        m_Agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        m_naveMeshAgentBridge = GetComponent<NavMeshAgentBridge>();
        m_Animator = GetComponent<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_LookAtIK = GetComponent<LookAtIK>();
        if (m_LookAtIK != null)
        {
            // Limits how far the head turns toward a look target by setting the solver's head
            // clamp weight to 0.5.
            m_LookAtIK.solver.clampWeightHead = 0.5f;
        }
        m_FinalIKControllerBridge = GetComponent<Opsive.ThirdPersonController.Integration.FinalIK.FinalIKControllerBridge>();
        m_BoneScriptAnimation = GetComponent<BoneScriptAnimation>();
        BoneScriptAnimeAttached = true;
        m_chatEvent = GetComponent<ChatEvent>();
        m_Health = GetComponent<Health>();
        m_RigidbodyCC = GetComponent<RigidbodyCharacterController>();
        m_Transform = transform;
        m_CapsuleCollider = GetComponent<CapsuleCollider>();
        m_IsRendered = GetComponentInChildren<IsRendered>();
        m_RagdollGenerater = GetComponent<RagdollGenerater>();
        m_Generic = m_RigidbodyCC.GetComponent<Generic>();
        m_cf2input = GetComponent<ControlFreak2Input>();
        if(m_cf2input != null)
        {
            isPlayerChara = true;
        }
        m_Fall = m_RigidbodyCC.GetComponent<Fall>();
        isDucking = false;
    }


    /// <summary>
    /// Sets HasWeapon when a primary item is equipped, or when none is equipped but the inventory
    /// lists any available item. MeleeWeaponFlag is only set in the no-equipped-item branch.
    /// Neither flag is ever cleared here.
    /// </summary>
    private void HasWeaponCheck()
    {
        if (m_Inventory.GetCurrentItem(typeof(PrimaryItemType)) == null)
        {
            List<ItemType> itemTypes = new List<ItemType>();
            m_Inventory.GetAvailableItems(ref itemTypes);
            Debug.Log("HasWeaponCheck() m_Inventory.GetCurrentItem(typeof(PrimaryItemType))" + m_Inventory.GetCurrentItem(typeof(PrimaryItemType)) + " itemTypes=" + itemTypes.Count+"  "+name);
            if (m_CharacterStatus.m_MeleeWeapon != null)
            {
                MeleeWeaponFlag = true;
            }
            if (itemTypes.Count > 0)
            {
                HasWeapon = true;
            }
        }
        else
        {
            HasWeapon = true;
        }

    }

    /// <summary>
    /// Runs setup, then deactivates Enemy-tagged characters when AMenu.mInstance.IsReview() returns
    /// true.
    /// </summary>
    void Start()
    {
        StartMethod();
        if (AMenu.mInstance.IsReview())
        {
            if (tag.Equals(tagID.Enemy.ToString())) {

                this.gameObject.SetActive(false);
            }
		}
    }

    /// <summary>
    /// Public so setup can be run again. It caches the melee collider, finds Mesh (child "Mesh" or
    /// "Model") and Root (first of four child names), finds the chest bone and bag, snapshots the
    /// move mode, and sets the wake-up data. With MobAItimeLoad it also starts the schedule at
    /// once.
    /// </summary>
    public void StartMethod()
    {
        if (m_CharacterStatus.m_MeleeWeapon != null)
        {
            MeleeWeaponCol = m_CharacterStatus.m_MeleeWeapon.GetComponent<Collider>();
        }
        m_MaxCharacter = SystemManager.Instance.MaxCharacter;
        Transform meshTrm = transform.Find("Mesh");
        if (meshTrm == null)
        {
            meshTrm = transform.Find("Model");
        }
        Mesh = meshTrm.gameObject;
        Transform rootTrm = transform.Find("root");
        if (rootTrm == null)
        {
            rootTrm = transform.Find("mixamorig:Hips");
        }
        if (rootTrm == null)
        {
            rootTrm = transform.Find("PelvisRoot");
        }
        if (rootTrm == null)
        {
            rootTrm = transform.Find("sdef:Hips");
        }
        Root = rootTrm.gameObject;
        CharacterChestT = m_Animator.GetBoneTransform(ChestBone);
        Kaban KabanComponent = GetComponentInChildren<Kaban>();
        if (KabanComponent != null)
        {
            KabanTrm = KabanComponent.transform;
        }
        // Reset restores this value, so it must be taken before any mode change.
        MoveModeOriginal = isMoveMode;
        if (m_CharacterStatus.HomePoint != null)
        {
            WakeupPos = m_CharacterStatus.HomePoint.localPosition;
        }
        // A zero local position is treated as unset, and the current world position is used
        // instead.
        if (WakeupPos == Vector3.zero)
        {
            WakeupPos = transform.position;
        }
        WakeupTime = 25200 + UnityEngine.Random.Range(0, 5 * 60);
        if (MobAItimeLoad)
        {
            m_CharacterAI_Time.Next(SkipStart);
            SkipStart = false;
        }
        // A fresh helper object is created on every call, so running StartMethod again adds
        // another one.
        tmptrm = new GameObject();
    }

    /// <summary>
    /// Starts sitting, then after 5 s hides the character if it is still seated and off screen.
    /// Invoke uses method names as strings, so renaming these methods breaks the calls without any
    /// compiler error.
    /// </summary>
    void SitAnimeStartAnimeOFF()
    {
        m_Sit.StartAbility();
        Invoke("SitAnimeOFFonNoRender", 5f);
    }
    /// <summary>
    /// Invoked by name; hides the character only if it is both unrendered and seated.
    /// </summary>
    void SitAnimeOFFonNoRender()
    {
        if (!m_IsRendered._isRendered && m_Sit.isSat)
        {
            CharaView(false);
        }
    }
    /// <summary>
    /// Invoked after desk actions to hide the character once the animation has started, if it is
    /// off screen.
    /// </summary>
    void AnimeOFF_NoRender()
    {
        if (!m_IsRendered._isRendered)
        {
            CharaView(false);
        }
    }

    /// <summary>
    /// Runs only for non-player characters that have been disabled before. On reactivation it
    /// resumes a NavMesh patrol at the current waypoint, restarts sitting on the remembered seat,
    /// and restarts DanceRotate for names containing either listed substring.
    /// </summary>
    private void OnEnable()
    {
        if (isPlayerChara || !Disabled)
        {
            return;
        }

        if (Patrol && !PatrolEnd && isPatrolMode==PatrolMode.NavMesh && isPatroled>=0)
        {
            NavMeshStart(PatrolPoint[isPatroled]);
        }
        if (SitFlag)
        {
            Debug.Log(name + "AI OnEnable() SitFlag");
            if (!m_Sit.IsActive && m_SittingSeat != null)
            {
                m_Sit.m_SitObject = m_SittingSeat;
                // A squared distance of 3 or more, about 1.73 units, snaps the character onto the
                // seat before sitting.
                if((m_Sit.m_SitObject.transform.position- this.transform.position).sqrMagnitude>=3f)
                {
                    this.transform.position = m_Sit.m_SitObject.transform.position;
                }
                m_Sit.StartAbility();
            }
        }
        if (isActionMode == ActionMode.DanceRotate)
        {
            if (name.IndexOf("Hakutyo") >= 0 || name.IndexOf("Leather") >= 0)
            {
                m_RigidbodyCC.enabled = true;
                m_Animator.enabled = true;
                m_RigidbodyCC.TryStartGenericAnime("DanceRotate", "DanceRotate", false, false);
                Debug.Log(name + "DanceRotate バレエ再開");
            }
        }
    }
    private void OnDisable()
    {
        Disabled = true;
    }

    /// <summary>
    /// Invoked 0.1 s after culling shows the character; hides it again if its renderer still
    /// reports that it is not visible.
    /// </summary>
    private void IsRenderedCheck()
    {
        if ( m_IsRendered != null)
        {
            if (!m_IsRendered._isRendered)
            {
                CharaView(false);
            }
        }
    }

    /// <summary>
    /// Per-step driver. The order matters: skip counters, talk freeze, distance culling, ragdoll
    /// exit, WalkStop, agent mirroring, scheduled tick, fall recovery, mode setups, waypoint
    /// movement (which returns), then the Defend, Attack and movement dispatch, queued transitions
    /// and finally ActionCheck with Reset true. Any early return skips everything after it.
    /// </summary>
    void FixedUpdate()
    {
        // During ragdoll loopWait keeps decreasing below zero; only values above 0 are tested, so
        // a negative count acts as zero.
        if (loopWait > 0 || (m_RagdollGenerater != null && m_RagdollGenerater.isRagDoll))
        {
            loopWait--;
            return;
        }
        if (StopTalkWait > 0f)
        {
            StopMove();
            StopTalkWait -= Time.deltaTime;
            return;
        }
        bool isRenderedMemo;
        // Distance culling with a square box. The character is hidden when |x - SystemManager.Mx|
        // or |z - SystemManager.Mz| exceeds maxVisibleDist, which depends on where the character
        // is and on SystemManager's m_CharaPlace.
        if (!VisibleAlways)
        {
            pos = transform.position;
            isRenderedMemo = true;
            float maxVisibleDist = 45f;
            // The checks run in order and later ones override earlier ones. For example, a
            // character in SchoolIn while m_CharaPlace is SchoolOut ends at 8; then
            // FpsMinusDistance is added and the result is floored at 7, so with -3 it becomes 7.
            if(SystemManager.Instance.NowPlace(pos) == SystemManager.PlaceID.SchoolGround || SystemManager.Instance.NowPlace(pos) == SystemManager.PlaceID.SchoolBaseBall)
            {
                maxVisibleDist = 100f;
            }
            else if (SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolIn)
            {
                maxVisibleDist = 18f;
                if (SystemManager.Instance.NowPlace(pos) == SystemManager.PlaceID.SchoolOut)
                {
                    maxVisibleDist = 25f;
                }
            }
            if (SystemManager.Instance.NowPlace(pos) == SystemManager.PlaceID.SchoolIn)
            {
                maxVisibleDist = 18f;
                if (SystemManager.Instance.m_CharaPlace == SystemManager.PlaceID.SchoolOut)
                {
                    maxVisibleDist = 8f;
                }
            }
            maxVisibleDist = maxVisibleDist + SystemManager.FpsMinusDistance;
            if (maxVisibleDist < 7f) { maxVisibleDist = 7f; }

            if( (Mathf.Abs((pos.x - SystemManager.Instance.Mx))>maxVisibleDist) || (Mathf.Abs((pos.z - SystemManager.Instance.Mz)) > maxVisibleDist) )
            {
                isRenderedMemo = false;
                if (m_LookAtIK != null)
                {
                    m_LookAtIK.enabled = false;
                }
            }
            // A dead ragdoll loses its capsule and is frozen once; isDied then keeps culling from
            // re-enabling physics through CharaView.
            if (m_Health.CurrentHealth<=0f && m_RagdollGenerater != null && m_RagdollGenerater.isRagDoll && !m_RagdollGenerater.isRagDollDestroy)
            {
                isDied = true;
                m_CapsuleCollider.enabled = false;
                m_CapsuleCollider.isTrigger = false;
                m_RagdollGenerater.RagdollFreeze();
            }
            // Only acts when the wanted visibility differs from the current one. The player's
            // character is never culled.
            if (Mesh.activeSelf != isRenderedMemo || Root.activeSelf != isRenderedMemo)
            {
                if (!isPlayerChara)
                {
                    Mesh.SetActive(isRenderedMemo);
                    Root.SetActive(isRenderedMemo);
                    if (!isDied && !isCarDrive)
                    {
                        CharaView(isRenderedMemo);
                        if (isRenderedMemo)
                        {
                            Invoke("IsRenderedCheck", 0.1f);
                        }
                    }
                }
            }
        }
        // Placed after culling, so ragdolls are still hidden and shown but get no AI.
        if(m_RagdollGenerater != null && m_RagdollGenerater.isRagDoll)
        {
            return;
        }
        if( WalkStop)
        {
            StopMove();
            return;
        }
        if (m_Agent != null)
        {
            Nav_HasPath = m_Agent.hasPath;
            Nav_PathPending = m_Agent.pathPending;
            Nav_pathStatus = m_Agent.pathStatus;
            Nav_UpdatePos = m_Agent.updatePosition;
            Nav_NextPos = m_Agent.nextPosition;
            // The path is redrawn only when the agent's path differs from the stored one, and the
            // line is hidden when that path has no corners.
            if (Nav_DrawPath && m_Agent.hasPath)
            {
                if (Nav_Path == null || Nav_Path != m_Agent.path)
                {
                    if (line == null)
                    {
                        line = gameObject.AddComponent<LineRenderer>();
                    }
                    if (m_Agent.path.corners.Length > 0)
                    {
                        Nav_Path = m_Agent.path;
                        Nav_Corners = Nav_Path.corners.Length;
                        line.enabled = true;
                        line.positionCount = Nav_Path.corners.Length;
                        line.SetPositions(Nav_Path.corners);
                    }
                    else
                    {
                        line.enabled = false;
                    }
                }
            }
        }
        // Scheduled tick on this character's frame slot. It is skipped while fleeing, fighting or
        // ducking, so those states do not gain hunger or advance the schedule.
        if (m_CharacterStatus.ID==frameCnt || (MobAItimeLoad && frameCnt==1))
        {
            if (isMoveMode != MoveMode.Runaway && isMoveMode != MoveMode.Attack && isMoveMode != MoveMode.Chase && !isDucking)
            {
                m_CharacterStatus.AddHungry(1);
                // Only the first carried item is considered. Food needs Hungry above 5; drink and
                // medicine need above 1.
                if (m_CharacterStatus.items.Count > 0)
                {
                    if (m_CharacterStatus.items[0].type == ItemSub.Type.Eat && m_CharacterStatus.Hungry > 5)
                    {
                        Eat();
                    }
                    else if (m_CharacterStatus.items[0].type == ItemSub.Type.Drink || m_CharacterStatus.items[0].type == ItemSub.Type.Medicine)
                    {
                        if (m_CharacterStatus.Hungry > 1)
                        {
                            Drink();
                        }
                    }
                }
                // While defending, the schedule is not advanced. The AItimeUpdate entry for this
                // ID forces one Next(true) and is then cleared.
                if (isMoveMode != MoveMode.Defend)
                {
                    if (m_CharacterAI_Time != null)
                    {
                        if (m_CharacterStatus.ID >= 0 && SystemManager.Instance.AItimeUpdate[m_CharacterStatus.ID])
                        {
                            m_CharacterAI_Time.Next(true);
                            SystemManager.Instance.AItimeUpdate[m_CharacterStatus.ID] = false;
                        }
                        else
                        {
                            m_CharacterAI_Time.Next(SkipStart);
                            SkipStart = false;
                        }
                    }
                    // An ended patrol with no action pending is reported as complete here, so the
                    // schedule moves on even if nothing else calls CheckComplite.
                    if (PatrolEnd)
                    {
                        if(name.IndexOf("DanceShow")>=0)
                        {
                            Debug.Log("1 name="+name);
                        }
                        if (!Patrol && isActionMode == ActionMode.None && nextActionMode == ActionMode.None)
                        {
                            if (name.IndexOf("DanceShow") >= 0)
                            {
                                Debug.Log("2 name=" + name);
                            }
                            CheckComplite();
                        }
                    }
                }
                // Recovers from a NaN position: NaN x or z become 0, y becomes 1, rotation and
                // body motion are reset.
                if(float.IsNaN(transform.position.y))
                {
                    float x=0f,z=0f;
                    if (float.IsNaN(transform.position.x))
                    {
                        x = 0f;
                    }
                    else
                    {
                        x = transform.position.x;
                    }
                    if (float.IsNaN(transform.position.z))
                    {
                        z = 0f;
                    }
                    else
                    {
                        z = transform.position.z;
                    }
                    transform.SetPositionAndRotation(new Vector3(x, 1, z), Quaternion.identity);
                    m_Rigidbody.velocity = Vector3.zero;
                    m_Rigidbody.angularVelocity = Vector3.zero;
                    m_Rigidbody.ResetInertiaTensor();
                }
            }
        }
        // Wraps after passing m_MaxCharacter, so every ID from 0 to m_MaxCharacter gets a slot.
        frameCnt++;
        if (frameCnt > m_MaxCharacter) 
        {
            frameCnt = 0;
        }

        // Fall recovery. Below y = -10 the character is put back at height 7.8 inside three
        // coordinate regions or 1 elsewhere, with velocity cleared. A falling dynamic body also
        // gets a solid collider back.
        if (transform.position.y<-10f)
        {
            float nowHeight = 1f;
            if(transform.position.x < -55f && transform.position.z > -233.5)
            {
                nowHeight = 7.8f;
            }
            if (transform.position.x> 246f)
            {
                nowHeight = 7.8f;
            }
            if (transform.position.z > 345f)
            {
                nowHeight = 7.8f;
            }
            transform.SetPositionAndRotation(new Vector3(transform.position.x, nowHeight, transform.position.z), Quaternion.identity);
            m_Rigidbody.velocity = Vector3.zero;
            m_Rigidbody.angularVelocity = Vector3.zero;
            m_Rigidbody.ResetInertiaTensor();
            if (m_Rigidbody.useGravity && !m_Rigidbody.isKinematic && !m_CapsuleCollider.enabled)
            {
                m_CapsuleCollider.enabled = true;
                m_CapsuleCollider.isTrigger = false;
            }
        }
        if (isActionMode == ActionMode.ColliderOff)
        {
            SitDisableColFlag = true;
        }
        // ResetAbility stops all abilities and completes in the same step.
        if (isActionMode == ActionMode.ResetAbility)
        {
            m_RigidbodyCC.TryStopAllAbilities();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        // Runaway runs every step until it reaches its target and switches the mode to None.
        if (isMoveMode == MoveMode.Runaway)
        {
            Runaway();
        }
        // Re-applies the fixed pose position and kinematic state each step while TryStartGeneric
        // returns true.
        if (isMoveMode == MoveMode.Goumon_Kousoku)
        {
            if (m_RigidbodyCC.TryStartGeneric("Goumon_Kousoku")){
                transform.localPosition = new Vector3(-12.91f, 5.81f, 171.216f);
                transform.localRotation = Quaternion.Euler(0, 135.400f, 0);
                m_Rigidbody.isKinematic = true;
            }
        }

        // The character advances along board points only while the Generic ability is inactive.
        // The early return keeps the normal patrol block from also moving it until the route ends.
        if (isMoveMode == MoveMode.Itagaki)
        {
            if (!m_RigidbodyCC.GetComponent<Generic>().IsActive)
            {
                Itagaki(PatrolPoint, GameObjects);
            }
            if (!PatrolEnd)
            {
                return;
            }
        }
        // Repeats every step until SitSeatAuto finds a room, because only then does it switch the
        // mode to Goto.
        if (isMoveMode == MoveMode.GotoSeatAuto)
        {
            SitSeatAuto(false);
        }

        // Turns the club chair into a one-point patrol: the collider becomes a trigger, the mode
        // becomes Goto and Sit is queued. The mode change makes this setup run only once. It needs
        // a ChairSelect component.
        if (isMoveMode == MoveMode.SitClubSeat)
        {
            SitEventObj = GetComponent<ChairSelect>().ClubChair;
            Agent_Target = SitEventObj.transform;
            ResetPatrol();
            PatrolPointFirstSlot();
            PatrolPoint[0] = Agent_Target;
            Patrol = true;
            ActiveCol(false);
            SitDisableColFlag = true;
            ChangeMoveMode(MoveMode.Goto);
            nextActionMode = ActionMode.Sit;
        }
        // Same conversion as above for the character's own seat; m_MySeat must be set, since its
        // transform is read.
        if (isMoveMode == MoveMode.SitMySeat)
        {
            SitEventObj = m_MySeat;
            Agent_Target = SitEventObj.transform;
            ResetPatrol();
            PatrolPointFirstSlot();
            PatrolPoint[0] = Agent_Target;
            Patrol = true;
            ActiveCol(false);
            SitDisableColFlag = true;
            ChangeMoveMode(MoveMode.Goto);
            nextActionMode = ActionMode.Sit;
        }
        // One-point NavMesh patrol to HomePoint with a 0.6 stopping distance. Random.Range(0, 4)
        // picks one of the four strings, indices 0 to 3, as the greeting text.
        if (isMoveMode == MoveMode.GotoHome)
        {
            if (m_CharacterStatus.HomePoint != null)
            {
                Agent_Target = m_CharacterStatus.HomePoint;
                ResetPatrol();
                PatrolPointFirstSlot();
                PatrolPoint[0] = Agent_Target;
                Patrol = true;
                isPatrolMode = PatrolMode.NavMesh;
                ChangeMoveMode(MoveMode.Goto);
                NavMeshStart(Agent_Target);
                m_Agent.stoppingDistance = 0.6f;
                string[] byeWords = { "じゃあね。", "バイバイ。", "さよなら。", "お疲れー。" };
                int rand = UnityEngine.Random.Range(0, byeWords.GetLength(0));
                m_chatEvent.str_Aisatu = byeWords[rand];
            }
            else
            {
                Debug.LogError("HomePointが設定されてない！" + name);
            }
        }

        //移動開始--------------------------------------
        if (Patrol)
        {
            // Patrol proceeds only with at least one waypoint, positive health and the route not
            // ended; otherwise the block just returns.
            if (PatrolPoint.GetLength(0) > 0 && m_Health.CurrentHealth > 0f && !PatrolEnd)
            {
                // One-time start of a route: optional forced NavMesh mode, stand up, then move to
                // waypoint 0.
                if (isPatroled == -1)
                {
                    if (NavMeshFlag)
                    {
                        isPatrolMode = PatrolMode.NavMesh;
                        NavMeshFlag = false;
                    }
                    if (m_Sit != null && m_Sit.IsActive)
                    {
                        m_Sit.StopAbility();
                        m_RigidbodyCC.TryStopAllGeneric();
                    }
                    isPatroled++;
                    Agent_Target = PatrolPoint[isPatroled];
                    // Picks one waypoint at random into slot 0 and clears slot 1. Reaching slot 0
                    // then ends the route, or with PatrolLoop returns to the same point.
                    if (isPatrolMode == PatrolMode.NavMeshRandom)
                    {
                        int candidate = UnityEngine.Random.Range(0, PatrolPoint.GetLength(0));
                        PatrolPoint[0] = PatrolPoint[candidate];
                        Agent_Target = PatrolPoint[0];
                        if (PatrolPoint.GetLength(0) > 1)
                        {
                            PatrolPoint[1] = null;
                        }
                        isPatrolMode = PatrolMode.NavMesh;
                    }
                    if (!m_Agent.enabled && isPatrolMode == PatrolMode.NavMesh)
                    {
                        NavMeshSwitch(true, true);
                    }
                    if (isPatrolMode == PatrolMode.NavMesh)
                    {
                        // An invalid path often means the agent is off the mesh. It is warped to
                        // the nearest mesh point within 4 units before the destination is set.
                        if (m_Agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathInvalid)
                        {
                            Debug.Log(name + " AI NavMesh SetDestination False Pos=" + transform.position + " transformName" + transform.name + " NavPos=" + m_Agent.nextPosition);
                            UnityEngine.AI.NavMeshHit tmpHit;
                            if (UnityEngine.AI.NavMesh.SamplePosition(transform.position, out tmpHit, 4f, -1))
                            {
                                m_Agent.Warp(tmpHit.position);
                            }
                            if (!gameObject.activeSelf)
                            {
                                gameObject.SetActive(true);
                            }
                        }
                        m_Agent.enabled = true;
                        m_Agent.SetDestination(Agent_Target.position);
                    }
                    else if (m_IsRendered != null)
                    {
                        m_IsRendered.isNavMesh = false;
                    }
                    if (isActionMode == ActionMode.DanceRotate)
                    {
                        m_RigidbodyCC.TryStartGenericAnime("DanceRotate", "DanceRotate", false, false);
                        Debug.Log(name + "DanceRotate バレエ 1");
                    }
                    if (isActionMode == ActionMode.Dancing)
                    {
                        m_RigidbodyCC.TryStartGenericAnime("Dancing", "Dancing", false, false);
                    }
                }
                // Squared distance, so the 1.5 threshold means about 1.22 units.
                distance = (transform.position - Agent_Target.position).sqrMagnitude;
                // Point mode moves without the agent. With the controller enabled it steers via
                // Move; otherwise the transform is moved directly toward the target.
                if (isPatrolMode == PatrolMode.Point)
                {
                    m_Agent.enabled = false;
                    m_naveMeshAgentBridge.enabled = false;
                    m_Animator.enabled = m_RigidbodyCC.enabled;
                    if(distance > 1.5f)
                    {
                        Vector3 velocity = Vector3.zero;
                        Vector3 destinationOffset;
                        destinationOffset = new Vector3(Agent_Target.position.x, transform.position.y, Agent_Target.position.z);

                        // Steering path: rotate toward the flat target, then feed the target's
                        // local-space direction, normalized when longer than 1, scaled by Speed
                        // into Move.
                        if (m_RigidbodyCC.enabled && isActionMode != ActionMode.DanceRotate && !m_Rigidbody.isKinematic)
                        {
                            tmptrm.transform.localPosition = transform.localPosition;//キャラの向き
                            tmptrm.transform.localRotation = transform.localRotation;//キャラの位置
                            tmptrm.transform.LookAt(destinationOffset);
                            Quaternion moveRotation = Quaternion.Slerp(transform.localRotation, tmptrm.transform.localRotation, Time.deltaTime * Speed * Speed);
                            velocity = m_Transform.InverseTransformPoint(Agent_Target.position);
                            velocity.y = 0;
                            if (velocity.sqrMagnitude > 1)
                            {
                                velocity.Normalize();
                                if (distance < 1) { velocity *= m_ArriveRampDownCurve.Evaluate(1 - distance); }
                            }
                            // A trigger capsule stays kinematic, so characters that disabled their
                            // collider for sitting keep passing through.
                            if (!m_CapsuleCollider.isTrigger)
                            {
                                m_Rigidbody.isKinematic = false;
                                m_CapsuleCollider.enabled = true;
                            }
                            m_RigidbodyCC.Move(velocity.x * Speed , velocity.z * Speed , moveRotation);
                        }
                        else
                        {
                            transform.LookAt(destinationOffset);
                            if(isActionMode != ActionMode.DanceRotate && !m_CapsuleCollider.isTrigger)
                            {
                                m_Rigidbody.isKinematic = true;
                                m_CapsuleCollider.enabled = false;
                            }
                            transform.position = Vector3.MoveTowards(transform.position, Agent_Target.position, Time.deltaTime * Speed * 4f);
                        }
                    }
                    SamePositionCheck();
                }
                else if (isPatrolMode == PatrolMode.NavMesh)
                {
                    if (m_RigidbodyCC.enabled)
                    {
                        m_Agent.updatePosition = false;
                    }
                    else
                    {
                        m_Agent.updatePosition = true;
                    }
                }

                if (Agent_Target != null)
                {
                    // For NavMesh a complete path status also lets the check through, and Point
                    // mode always does, but the inner test still requires the ~1.22 unit radius.
                    // When the outer test fails, three steps are skipped.
                    if((isPatrolMode == PatrolMode.NavMesh && distance < 1.5f) || ((isPatrolMode == PatrolMode.NavMesh && m_Agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathComplete) || isPatrolMode==PatrolMode.Point))
                    {
                        if (distance <= 1.5f && PatrolCnt<=0f)
                        {
                            // Advances to the next waypoint; running past the array or hitting a
                            // null entry ends the route.
                            isPatroled++;
                            bool isEnd = false;
                            if (PatrolPoint.GetLength(0) <= isPatroled)
                            {
                                isEnd = true;
                            }
                            else if(PatrolPoint[isPatroled]==null)
                            {
                                isEnd = true;
                            }
                            if (isEnd)
                            {
                                // Non-looping end: flags are set, the character stops, and a
                                // collider turned off by ColliderOff is restored.
                                if (PatrolLoop)
                                {
                                    isPatroled = 0;
                                }
                                else
                                {
                                    Debug.Log("パトロール終わった止める。" + PatrolPoint[PatrolPoint.GetLength(0) - 1].name +" name "+ name);
                                    PatrolEnd = true;
                                    MoveComplite = true;
                                    isMoveMode = MoveMode.None;
                                    Patrol = false;
                                    if (m_RigidbodyCC.enabled)
                                    {
                                        StopMove();
                                    }
                                    if (SitDisableColFlag && isActionMode == ActionMode.ColliderOff)
                                    {
                                        SitDisableColFlag = false;
                                        ActiveCol(true);
                                        isActionMode = ActionMode.None;
                                    }
                                }
                            }
                            if (!PatrolEnd)
                            {
                                Agent_Target = PatrolPoint[isPatroled];
                                if (isPatrolMode == PatrolMode.NavMesh)
                                {
                                    if (!m_Agent.enabled)
                                    {
                                        NavMeshSwitch(true, true);
                                    }
                                    m_Agent.SetDestination(Agent_Target.position);
                                }
                                else
                                {
                                    // Outside NavMesh mode, the wait at each waypoint is done by
                                    // skipping PatrolWait seconds worth of steps.
                                    loopWait = (int)(PatrolWait / Time.deltaTime);
                                }
                            }
                            else if(PatrolEnd)
                            {
                                Debug.Log("パトロール終わったので終了チェック" + name);
                                CheckComplite();
                            }
                        }
                    }
                    else
                    {
                        loopWait = 3;
                    }
                }
                else
                {
                    loopWait = 3;
                }
            }
            // While patrolling, no move-mode dispatch or ActionCheck runs in this step.
            return;
        }

        //Defend-------------------------------------
        if (isMoveMode == MoveMode.Defend || isPurposeMode == PurposeMode.Defender)
        {
            // Defend runs for the Defend mode and also for any character whose role is Defender.
            Defend();
        }

        //Attack--------------------------------------
        if (isMoveMode == MoveMode.Attack)
        {
            Attack();
        }

        //移動モード------------------------------

        if (isMoveMode == MoveMode.Chase || isMoveMode == MoveMode.Defend || isMoveMode == MoveMode.Goto || isMoveMode == MoveMode.Return || isMoveMode == MoveMode.Runaway)
        {
            AllMove();
        }
        // Idle stops three times in a row, clears the mode and reports completion in the same
        // step.
        if (isMoveMode == MoveMode.Idle)
        {
            for (int i = 0; i < 3; i++)
                {StopMove();}
            isMoveMode = MoveMode.None;
            CheckComplite();
        }
        // 直前の行動が終わったとき
        if (nextMoveMode!= MoveMode.None)
        {
            // An Action queued after a move starts only once the move has reported MoveComplite.
            if (nextMoveMode == MoveMode.Action && MoveComplite)//次に移動モードから行動モードへ行くように指定してある場合
            {
                Debug.Log("次はアクション");
                isActionMode = nextActionMode;
                nextActionMode = ActionMode.None;
                ChangeMoveMode(nextMoveMode);
                nextMoveMode = MoveMode.None;
            }
            // A queued Chase or Defend waits while an attack cycle is in progress (waitcnt above 0
            // and under 6 s). After that it always becomes Chase, unless a ranged weapon is in use
            // or the target is within 1 unit.
            if (nextMoveMode==MoveMode.Chase||nextMoveMode==MoveMode.Defend)
            {
                if(isMoveMode==MoveMode.Attack&&waitcnt>0f && AttackTime < 6f)
                {   
                }
                else
                { 
                    AttackTime = 0f;
                    if (Agent_Target != null && !ShootableWeaponFlag)
                    {
                        if ((transform.position - Agent_Target.position).sqrMagnitude > 1f)
                        {
                            ChangeMoveMode(MoveMode.Chase);//追跡modeへ
                            nextMoveMode = MoveMode.None;
                        }
                    }
                }
            }
            // PathMotion starts only after the Return walk has touched its Point trigger.
            if (nextMoveMode==MoveMode.PathMotion && NavReturned)
            {
                ChangeMoveMode(nextMoveMode);
            }
            if (nextMoveMode == MoveMode.None && nextTarget!=null)
            {
                Agent_Target = nextTarget;
                nextTarget = null;
            }
        }
        // Reset true lets one-shot actions clear isActionMode themselves, so they do not repeat
        // next step.
        ActionCheck(isActionMode, true);

    }

    /// <summary>
    /// Stuck check every 3 s. If the character moved less than 1 unit (|dx|+|dz|), it resyncs an
    /// agent whose height differs by more than 1.5, teleports a hidden Point patroller onto its
    /// waypoint, switches a visible one to NavMesh toward the next waypoint, or makes attackers
    /// look for a target. For example, 0.4 in x plus 0.5 in z is 0.9, which counts as stuck.
    /// </summary>
    void SamePositionCheck()
    {
        TimePositionSame += Time.deltaTime;
        if (TimePositionSame > 3f)
        {
            TimePositionSame = 0f;
            if (Mathf.Abs(PositionSame.x - transform.position.x) + Mathf.Abs(PositionSame.z - transform.position.z) > 1f)
            {
                PositionSame = transform.position;
            }
            else
            {
                TimePositionSame = 0f;
                if (m_Agent.enabled && Mathf.Abs(this.m_Agent.nextPosition.y - transform.position.y) > 1.5f)
                {
                    m_Agent.nextPosition = transform.position;
                }
                else if (Patrol && !PatrolEnd && isPatrolMode != PatrolMode.NavMesh)
                {
                    if (!Mesh.activeSelf)
                    {
                        Debug.Log("SamePositon0 Patrol Change To NextPoint " + name);
                        if (m_RigidbodyCC.enabled)
                        {
                            m_RigidbodyCC.SetPosition(PatrolPoint[isPatroled].position);
                        }
                        else
                        {
                            transform.position = PatrolPoint[isPatroled].position;
                        }
                    }
                    else if (isPatroled + 1 < PatrolPoint.GetLength(0))
                    {
                        Debug.Log("SamePositon1 Patrol Change To NavMesh " + name);
                        isPatrolMode = PatrolMode.NavMesh;
                        Agent_Target = PatrolPoint[isPatroled + 1];
                        StopMove();
                        if (m_Agent.speed < 1f)
                        {
                            m_Agent.speed = 1f;
                        }
                        m_Agent.stoppingDistance = 0.5f;
                        NavMeshStart(Agent_Target);
                    }
                }
                else if (isPurposeMode == PurposeMode.Attacker || isPurposeMode == PurposeMode.Defender)
                {
                    AttackerCheck();
                    if (m_Attacker[0] != null)
                    {
                        ChangeMoveMode(MoveMode.Attack);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs one action. With Reset true, one-shot branches clear isActionMode; with false they
    /// leave it to the caller. Most branches finish with CheckComplite, which may start the next
    /// queued mode or action or report the schedule step done, so the order of the steps inside a
    /// branch matters.
    /// </summary>
    public void ActionCheck(ActionMode amode, bool Reset = false)
    {
        // Awards the trophy named by AItitle only while the player's Sit ability is active and
        // this character is rendered; the check completes either way.
        if (amode == ActionMode.CheckTrophy)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            if (SystemManager.Instance.m_Character.GetComponent<Sit>().IsActive && m_CharacterStatus.m_IsRendered._isRendered)
            {
                TrophyManager.Instance.MissionClear((Trophy.ID)(System.Enum.Parse(typeof(Trophy.ID), AItitle)));
                Debug.Log("CheckTrophy  AItitle=" + AItitle + " TrophyID="+ ((Trophy.ID)(System.Enum.Parse(typeof(Trophy.ID), AItitle))) + " IsRender"+ m_CharacterStatus.m_IsRendered._isRendered+ " Sit="+ SystemManager.Instance.m_Character.GetComponent<Sit>().IsActive);

            }
            CheckComplite();
        }
        else if (amode == ActionMode.SetTargetPlayer)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            // Makes the player both the move target and the newest attacker.
            Agent_Target = SystemManager.Instance.m_Character.transform;
            AttackerAdd(SystemManager.Instance.m_Character);
            CheckComplite();
        }
        else if (amode == ActionMode.LookAtPlayer)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            transform.LookAt(SystemManager.Instance.m_Character.transform);
            CheckComplite();
        }
        else if (amode == ActionMode.Ducking)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("Ducking", "Ducking", false, true);
            isDucking = true;
            CheckComplite();
        }
        else if (amode == ActionMode.ChangeAisatsu_AfterSchool)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            string[] byeWords = { "じゃあね。", "バイバイ。", "さよなら。", "お疲れー。" };
            int rand = UnityEngine.Random.Range(0, byeWords.GetLength(0));
            m_chatEvent.str_Aisatu = byeWords[rand];
            CheckComplite();
        }
        else if (amode == ActionMode.GestureTalk1)
        {
            StopMove();
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("", "Hands Forward Gesture", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.Talk2HandsHip)
        {
            StopMove();
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("", "Hands Hip Pose", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.Stand)
        {
            StopMove();
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
        }
        else if (amode == ActionMode.SekkouzoPose)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("sekkouzo", "sekkouzo", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.BronzePose1)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_Animator.enabled = true;
            m_RigidbodyCC.TryStartGenericAnime("bronz_pose_01", "bronz_pose_01", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.BronzePose2)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("bronz_pose_02", "bronz_pose_02", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.HoneoPose1)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("HoneoIdle1", "HoneoIdle1", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.Dancing)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("Dancing", "Dancing", true, true);
            CheckComplite();
        }
        else if (amode == ActionMode.ReadBook)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            // Without a seat, one is found and sat on at once, so the book can be placed on it.
            if (m_SittingSeat == null)
            {
                SitSeatAuto(true);
            }
            if (m_SittingSeat != null)
            {
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_SittingSeat.transform, DeskObjManager.Type.Book, true));
            }
            CheckComplite();
        }
        else if (amode == ActionMode.Danberu)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            DanberuStart();
            CheckComplite();
        }
        else if (amode == ActionMode.SearchHorse)
        {
            if (SystemManager.FrameCnt == 10)
            {
                RideableObject m_RideableObject = RidingClubManager.Instance.SearchHorse();
                if (m_RideableObject != null)
                {
                    GetComponent<Ride>().SetRideableObject(m_RideableObject);
                    isActionMode = ActionMode.None;
                    ResetPatrol();
                    nextMoveMode = MoveMode.Goto;
                    Patrol = true;
                    PatrolPoint[0] = m_RideableObject.transform;
                    CheckComplite();
                }
            }
        }
        else if (amode == ActionMode.RideHorse)
        {
            Debug.Log("RideHorse "+ name);
            Ride m_ride = GetComponent<Ride>();
            if (m_ride.m_RideableObject == null)
            {
                if (SystemManager.FrameCnt == 10)
                {
                    RideableObject m_RideableObject = RidingClubManager.Instance.SearchHorse();
                    if (m_RideableObject != null)
                    {
                        GetComponent<Ride>().SetRideableObject(m_RideableObject);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            CharaView(true);
            m_ride.enabled = true;
            m_ride.StartAbility();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.SleepDiss)
        {
            WillDestroyObjReset();
            if (isClothChanged)
            {
                if (RestoreCloth != null)
                {
                    // ChangeCloth returning true means the swap back succeeded, which clears the
                    // flag.
                    isClothChanged = !CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.SeihukuB, RestoreCloth);
                    RestoreCloth.GetComponent<CharacterAI>().isActionMode = ActionMode.SleepDiss;
                    RestoreCloth.GetComponent<CharacterAI>().isClothChanged = false;
                    isActionMode = ActionMode.None;
                    gameObject.SetActive(false);
                    return;
                }
            }
            KabanToru();
            isSleepDiss = true;
            isActionMode = ActionMode.None;
            CheckComplite();
            StudentManager.Instance.AddWakeUpObj(this);
            gameObject.SetActive(false);
            return;
        }
        else if (amode == ActionMode.Sleep)
        {
            if (m_Sleep != null)
            {
                if (SleepEventObj != null)
                {
                    m_Sleep.m_SleepObject = SleepEventObj;
                }
                if (m_Sleep.m_SleepObject != null)
                {
                    m_Sleep.StartAbility();
                    m_CharacterStatus.SetShapeEyeClose();
                    m_chatEvent.str_Aisatu = "zzz...";
                    NavMeshOFF();
                }
                else
                {
                    Debug.Log(name + " SleepObject=null");
                }
            }
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.GetSchool)
        {
            Debug.Log("ActionMode.GetSchool "+name);
            m_CharacterAI_Time.SetNextMove(StudentManager.Instance.GetAI_School(m_CharacterStatus.ID));
            m_CharacterAI_Time.NowState = -1;
            ResetPatrol();
            isActionMode = ActionMode.None;
            m_CharacterAI_Time.Next(false);

        }
        else if (amode == ActionMode.GetAfterSchool)
        {
            Debug.Log("ActionMode.GetAfterSchool " + name);
            if (m_CharacterStatus.JoinedClub != CharacterStatus.Club.None)
            {
                isActionMode = ActionMode.None;
                m_CharacterAI_Time.NowState = -1;
                ResetPatrol();
                m_CharacterAI_Time.SetNextMove(StudentManager.Instance.GetAI_Club(m_CharacterStatus.JoinedClub));
                m_CharacterAI_Time.Next(false);
            }
            else
            {
                isActionMode = ActionMode.None;
                CheckComplite();
            }

        }
        else if (amode == ActionMode.StopGenericAnime)
        {
            m_RigidbodyCC.TryStopGenericAnime();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.AnkouCookSet)
        {
            KateikaManager.Instance.AnkouCookSet();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.AnkouReset)
        {
            KateikaManager.Instance.AnkouLifeReset();
            isActionMode = ActionMode.None;
            CheckComplite();

        }
        else if (amode == ActionMode.CheckAnkouClear)
        {
            Debug.Log("Ankou Check");
            if (KateikaManager.Instance.CheckClear(KateikaManager.EventName.Ankou))
            {
                Debug.Log("Ankou Check OK ");
                isActionMode = ActionMode.None;
                CheckComplite();
            }
        }
        else if (amode == ActionMode.BaskeDribble1)
        {
            m_RigidbodyCC.TryStartGenericAnime("", "BaskeDribble1", true, false);
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.ItagakiRemoveAll)
        {
            SchoolItagakiManager.Instance.ResetAll();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.ItagakiRemoveEigo)
        {
            SchoolItagakiManager.Instance.ResetEigo();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.ItagakiRemoveSugaku)
        {
            SchoolItagakiManager.Instance.ResetSugaku();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.ItagakiRemoveKokugo)
        {
            SchoolItagakiManager.Instance.ResetKokugo();
            isActionMode = ActionMode.None;
            CheckComplite();
        }
        else if (amode == ActionMode.UnVisibleMe)
        {
            gameObject.SetActive(false);
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
        }
        else if (amode == ActionMode.ObjVisible)
        {
            GameObjects[0].SetActive(true);
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
        }
        else if (amode == ActionMode.ObjVisibleAll)
        {
            for (int i = 0; i < GameObjects.GetLength(0); i++)
            {
                if (GameObjects[i] == null) { continue; }
                GameObjects[i].SetActive(true);
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
        }
        else if (amode == ActionMode.ObjUnVisibleAll)
        {
            for (int i = 0; i < GameObjects.GetLength(0); i++)
            {
                if (GameObjects[i] == null) { continue; }
                GameObjects[i].SetActive(false);
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
        }
        else if (amode == ActionMode.ChangeSwim)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Swim);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeGym)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Gym);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeBasket)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Baske);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeBallet)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Ballet);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeSoccer)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Soccer);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeTennis)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Tennis);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeRikujo)
        {
            if (RestoreCloth == null)
            {
                RestoreCloth = this.gameObject;
            }
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            isClothChanged = CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.Rikujo);
            Debug.Log(name + " AI Change" + amode + " " + isClothChanged);
        }
        else if (amode == ActionMode.ChangeSchoolWear1)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            CheckComplite();
            ResetCloth();
        }
        else if (amode == ActionMode.KabanOku)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            if (m_MySeat != null && KabanTrm != null)
            {
                KabanTrm.SetParent(m_MySeat.transform);
                KabanTrm.localPosition = new Vector3(-0.6322f, 0.1218f, 0.6141f);
                KabanTrm.localRotation = Quaternion.Euler(0f, 0f, 0.633f);
                m_SittingSeat = m_MySeat;
            }
            CheckComplite();
        }
        else if (amode == ActionMode.KabanToru)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            KabanToru();
            CheckComplite();
        }
        else if (amode == ActionMode.PC01)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("", "pc01", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.PC02)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("", "pc02", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.PC03)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("", "pc03", true, false);
            CheckComplite();
        }
        else if (amode == ActionMode.SitNote)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            m_RigidbodyCC.TryStartGenericAnime("", "desk_write", true, false);
            WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Enpitu, true, m_CharacterStatus.Sex));
            WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_SittingSeat.transform, DeskObjManager.Type.Note));
            Invoke("AnimeOFF_NoRender", 1f);
            CheckComplite();
        }
        else if (amode == ActionMode.SitActionRandom)
        {
            if (m_SittingSeat == null)
            {
                SitSeatAuto(true);
            }
            if (Reset) { isActionMode = ActionMode.None; }
            int randamNum = UnityEngine.Random.Range(0, 6);
            if (randamNum == 0 || randamNum == 1)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "desk_write", true, false);
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Enpitu, true, m_CharacterStatus.Sex));
                if (m_SittingSeat != null)
                {
                    WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_SittingSeat.transform, DeskObjManager.Type.Note));
                }
            }
            if (randamNum == 2)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "desk_sleep", true, false);
            }
            if (randamNum == 3)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "desk_sit_03", true, false);
            }
            if (randamNum == 4)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "desk_sit_04", true, false);
            }
            if (randamNum == 5)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "desk_smapho", true, false);
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandLtrm, DeskObjManager.Type.SmartPhone, true));
            }
            Invoke("AnimeOFF_NoRender", 1f);
            CheckComplite();
        }
        else if (amode == ActionMode.Eat02)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            if (m_SittingSeat == null)
            {
                SitSeatAuto(true);
            }
            m_RigidbodyCC.TryStartGenericAnime("", "eat02", true, false);
            WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Fork, true));
            WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandLtrm, DeskObjManager.Type.Knife, true));
            m_CharacterStatus.AddHungry(-20);
            Invoke("AnimeOFF_NoRender", 2f);
            CheckComplite();
        }
        else if (amode == ActionMode.SitEatRandom)
        {
            if (Reset) { isActionMode = ActionMode.None; }
            if (m_SittingSeat == null)
            {
                SitSeatAuto(true);
            }
            int randamNum = UnityEngine.Random.Range(0, 5);
            if (randamNum == 0)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "eat_standL", true, false);
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Onigiri, true, m_CharacterStatus.Sex));
                WillDestoryObj[WillDestoryObj.Count - 1].GetComponent<ItemSub>().RemoveCover();
            }
            if (randamNum == 1)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "eat_standL", true, false);
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Sandwich, true, m_CharacterStatus.Sex));
                WillDestoryObj[WillDestoryObj.Count - 1].GetComponent<ItemSub>().RemoveCover();
            }
            if (randamNum == 2)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "eat_standL", true, false);
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.YakisobaPan, true));
                WillDestoryObj[WillDestoryObj.Count - 1].GetComponent<ItemSub>().RemoveCover();
            }
            if (randamNum == 3)
            {
                m_RigidbodyCC.TryStartGenericAnime("", "eat01", true, false);
                WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Hasi, true, m_CharacterStatus.Sex));
                if (m_SittingSeat != null)
                {
                    WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_SittingSeat.transform, DeskObjManager.Type.Bentou));
                    WillDestoryObj[WillDestoryObj.Count - 1].GetComponent<ItemSub>().RemoveCover();
                }
            }
            if (randamNum == 4)
            {
                int randamNum2 = UnityEngine.Random.Range(0, 2);
                m_RigidbodyCC.TryStartGenericAnime("", "drink 03", true, false);
                if (randamNum2 == 0)
                {
                    WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Greentea, true, m_CharacterStatus.Sex));
                }
                else
                {
                    WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Coffee, true, m_CharacterStatus.Sex));
                }
            }
            m_CharacterStatus.AddHungry(-80);
            Invoke("AnimeOFF_NoRender", 2f);
            CheckComplite();
        }
        else if (amode == ActionMode.Sit)
        {
            NavMeshOFF();
            m_Sit.enabled = true;
            SitDisableColFlag = false;
            ActiveCol(true);
            if (SitEventObj != null)
            {
                m_Sit.SetSitObject(SitEventObj);
                m_Sit.StartAbility();
                m_SittingSeat = m_Sit.m_SitObject;
                SitEventObj = null;
                Invoke("CheckComplite", 2f);
                if (Reset) { isActionMode = ActionMode.None; }
            }
            else if (PatrolEnd && !m_Sit.IsActive)
            {
                // At a non-looping route end isPatroled is one past the last point; with two
                // waypoints it is 2, so index 1 is read.
                SitObject m_NewSit = PatrolPoint[isPatroled - 1].GetComponent<SitObject>();
                if (m_NewSit != null)
                {
                    m_Sit.SetSitObject(m_NewSit);
                    m_Sit.StartAbility();
                    Invoke("CheckComplite", 1f);
                    if (Reset) { isActionMode = ActionMode.None; }
                }
                else
                {
                    for (int i = 0; i < PatrolPoint.GetLength(0); i++)
                    {
                        // IndexOf > 0 ignores a match at the very start of a name, and the first
                        // waypoint with any match decides the room.
                        if (PatrolPoint[i].name.IndexOf("Kateika") > 0) { isRoom = Room.Kateika; break; }
                        if (PatrolPoint[i].name.IndexOf("Rika") > 0) { isRoom = Room.Rika; break; }
                        if (PatrolPoint[i].name.IndexOf("Bijut") > 0) { isRoom = Room.Bijutsu; break; }
                        if (PatrolPoint[i].name.IndexOf("PC") > 0) { isRoom = Room.PC; break; }
                        if (PatrolPoint[i].name.IndexOf("Ongaku") > 0) { isRoom = Room.Ongaku; break; }
                    }
                    Debug.Log("Chair Check "+ isRoom+ name);
                    if (isRoom != Room.None)
                    {
                        if(m_CharacterStatus.ID < 0)
                        {
                            Debug.LogError("m_CharacterStatus.IDが設定されていません "+name);
                            // A negative ID is replaced by 1 so ChairManager still gets a valid
                            // index.
                            m_CharacterStatus.ID = 1;
                        }
                        m_Sit.SetSitObject(ChairManager.Instance.IDCheck(m_CharacterStatus.ID,isRoom));
                        m_Sit.StartAbility();
                        m_SittingSeat = m_Sit.m_SitObject;
                        Invoke("CheckComplite", 2f);
                        if (Reset) { isActionMode = ActionMode.None; }
                    }
                }
            }
            if (m_Sit.IsActive) { SitFlag = true; }
        }
        else if (amode == ActionMode.TalkChangeAisatu)
        {
            m_chatEvent.str_Aisatu = chatstr[0];
            CheckComplite();
        }
        else if (amode == ActionMode.TalkNoGestures || amode == ActionMode.Talk1 || amode == ActionMode.TalkArmUp || amode == ActionMode.TalkFrustrated || amode == ActionMode.Talk2HandsHip)
        {
            StopMove();
            if (amode == ActionMode.Talk1 && ChatCnt == 0)
            {
                GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "Hands Forward Gesture", false, false);
            }
            if (amode == ActionMode.TalkArmUp && ChatCnt == 0)
            {
                GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "TalkArmUp", false, false);
            }
            if (amode == ActionMode.TalkFrustrated && ChatCnt == 0)
            {
                GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("TalkFrustrated", "TalkFrustrated", false, false);
            }
            if (amode == ActionMode.Talk2HandsHip && ChatCnt == 0)
            {
                GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("Hands Hip Pose", "Hands Hip Pose", false, false);
            }
            if (amode == ActionMode.TalkNoGestures)
            {
                StopMove();
            }
            if (ChatWait <= 0)
            {
                if (chatstr.GetLength(0) > ChatCnt)
                {
                    if (m_chatEvent.ComeNearTalk)
                    {
                        ComeNearTalk_Original = 1;
                    }
                    else
                    {
                        ComeNearTalk_Original = 0;
                    }
                    m_chatEvent.ComeNearTalk = false;
                    m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat(chatstr[ChatCnt]), chatDistance);
                    ChatCnt++;
                    ChatWait = 4f;
                }
                else
                {
                    CheckComplite();
                }
            }
            else
            {
                ChatWait -= Time.deltaTime;
            }
        }
        else if (amode == ActionMode.RotateToTarget)
        {
            Vector3 destinationOffset;
            destinationOffset = new Vector3(Agent_Target.position.x, transform.position.y, Agent_Target.position.z);
            tmptrm.transform.localPosition = transform.localPosition;//キャラの向き
            tmptrm.transform.localRotation = transform.localRotation;//キャラの位置
            tmptrm.transform.LookAt(destinationOffset);
            Quaternion moveRotation = Quaternion.Slerp(transform.localRotation, tmptrm.transform.localRotation, Time.deltaTime * 2);
            transform.localRotation = moveRotation;
            m_RigidbodyCC.Move(0f, 0f, Quaternion.LookRotation(transform.forward));
            if (Quaternion.Angle(transform.localRotation, tmptrm.transform.localRotation) < 3f)
            {
                transform.LookAt(destinationOffset);
                Debug.Log("RotateToTarget Complite " + name);
                if (Reset) { isActionMode = ActionMode.None; }
                Invoke("CheckComplite", 0.1f);
            }
        }
        else if (amode == ActionMode.RotateToTargetRotation)
        {
            transform.Rotate(new Vector3(0f, -5f, 0f));
            m_RigidbodyCC.Move(0f, 0f, Quaternion.LookRotation(transform.forward));
            float yaw;
            yaw = Mathf.DeltaAngle(transform.eulerAngles.y, Agent_Target.transform.eulerAngles.y);
            if (yaw > -3f && yaw < 3f)
            {
                Debug.Log("RotateToTargetRotation Complite " + name);
                if (Reset) { isActionMode = ActionMode.None; }
                Invoke("CheckComplite", 0f);
            }
        }
        else if (amode == ActionMode.RotateN || amode == ActionMode.RotateE || amode == ActionMode.RotateW || amode == ActionMode.RotateS)
        {
            NavMeshOFF();
            RotateAdd = -4f;
            transform.Rotate(new Vector3(0f, RotateAdd, 0f));
            m_RigidbodyCC.Move(0f, 0f, Quaternion.LookRotation(transform.forward));
            float yaw;
            if (amode == ActionMode.RotateN)
            {
                yaw = Mathf.DeltaAngle(transform.eulerAngles.y, 0f);
            }
            else if (amode == ActionMode.RotateE)
            {
                yaw = Mathf.DeltaAngle(transform.eulerAngles.y, 90f);
            }
            else if (amode == ActionMode.RotateS)
            {
                yaw = Mathf.DeltaAngle(transform.eulerAngles.y, +180f);
            }
            else {
                yaw = Mathf.DeltaAngle(transform.eulerAngles.y, -90f);
            }
            if (yaw < 5f && yaw > -5f)
            {
                if (Reset) { isActionMode = ActionMode.None; }
                Invoke("CheckComplite", 0f);
            }
        }
        else if (amode == ActionMode.RotateN_Instant || amode == ActionMode.RotateE_Instant || amode == ActionMode.RotateW_Instant || amode == ActionMode.RotateS_Instant)
        {
            NavMeshOFF();
            if (amode == ActionMode.RotateN_Instant) { transform.rotation = Quaternion.Euler(0f, 0f, 0f); }
            if (amode == ActionMode.RotateE_Instant) { transform.rotation = Quaternion.Euler(0f,  90f, 0f); }
            if (amode == ActionMode.RotateS_Instant) { transform.rotation = Quaternion.Euler(0f, 180f, 0f); }
            if (amode == ActionMode.RotateW_Instant) { transform.rotation = Quaternion.Euler(0f, -90f, 0f); }
            StopMove();
            if (Reset) { isActionMode = ActionMode.None; }
            Invoke("CheckComplite", 0f);
        }
    }

    /// <summary>
    /// Swaps back to SeihukuB through RestoreCloth, stops a DanceRotate on the restored object, and
    /// clears its isClothChanged. RestoreCloth must carry GenericAnime and CharacterAI components.
    /// </summary>
    public void ResetCloth()
    {
        if (RestoreCloth != null)
        {
            {
                isClothChanged = !CharacterBaseManager.Instance.ChangeCloth(this.gameObject, CharacterBaseManager.Cloth.SeihukuB, RestoreCloth);
                if (RestoreCloth.GetComponent<Opsive.ThirdPersonController.Abilities.GenericAnime>().GetUpperState() == "DanceRotate" && RestoreCloth.GetComponent<Opsive.ThirdPersonController.Abilities.GenericAnime>().IsActive)
                {
                    RestoreCloth.GetComponent<RigidbodyCharacterController>().TryStopGenericAnime();
                }
                RestoreCloth.GetComponent<CharacterAI>().isClothChanged = false;
            }
        }
    }


    public void PCTrophyCheck()
    {
        //先生が主人公のPCを操作してて、教室にいれば
        if (tag == "Player" && SystemManager.Instance.m_CharaPlace== SystemManager.PlaceID.SchoolIn)
        {
            // An unrendered Teacher_PC must be within 20 units by GetDistancePlayer and between
            // heights 3 and 6; a rendered one awards the trophy directly.
            if (!StudentManager.Instance.Teacher_PC.GetComponent<CharacterStatus>().m_IsRendered._isRendered)
            {
                if (!(SystemManager.Instance.GetDistancePlayer(StudentManager.Instance.Teacher_PC.transform.position) <= 20f))
                {
                    return;
                }
                if (!(StudentManager.Instance.Teacher_PC.transform.position.y > 3f && StudentManager.Instance.Teacher_PC.transform.position.y < 6f))
                {
                    return;
                }
            }
            Debug.Log("PCTrophy  2");
            TrophyManager.Instance.MissionClear(Trophy.ID.Jugyou_PC);
        }
    }

    /// <summary>
    /// Moves the bag to the chest bone at a fixed offset; it is gated on having an own seat,
    /// although that seat is not otherwise used here.
    /// </summary>
    void KabanToru()
    {
        if (m_MySeat != null && KabanTrm != null)
        {
            KabanTrm.SetParent(CharacterChestT);
            KabanTrm.localPosition = new Vector3(0.3223f, -0.3544f, -0.259f);
            KabanTrm.localRotation = Quaternion.Euler(13.73f, -95.923f, 0.633f);
        }
    }
    /// <summary>
    /// Restores ComeNearTalk saved by the talk action. The saved value is kept afterwards, so later
    /// calls reapply it.
    /// </summary>
    void ComeNearTalkReset()
    {
        if (ComeNearTalk_Original != -1)
        {
            if (ComeNearTalk_Original == 1)
            {
                m_chatEvent.ComeNearTalk = true;
            }
            if (ComeNearTalk_Original == 0)
            {
                m_chatEvent.ComeNearTalk = false;
            }
        }
    }

    /// <summary>
    /// Returns true and reports the schedule step done only when nothing is queued and no
    /// unfinished patrol exists. Otherwise it starts the queued move through ChangeMoveMode, then
    /// the queued action. ChangeMoveMode(Action) itself consumes nextActionMode, so the action
    /// check below then sees None. A Runaway always returns false.
    /// </summary>
    public bool CheckComplite()
    {
        if (isMoveMode == MoveMode.Runaway)
        {
            return false;
        }
        if (nextMoveMode == MoveMode.None && nextActionMode == ActionMode.None)
        {
            if (!Patrol || PatrolEnd)
            {
                if (m_CharacterAI_Time != null)
                {
                    m_CharacterAI_Time.SetComplete();
                }
                Debug.Log("終了チェック：終了 Completed " + name);
                isMoveMode = MoveMode.None;
                if (m_CharacterAI_Time != null)
                {
                    m_CharacterAI_Time.Next(false);
                }
                ComeNearTalkReset();
                ChatCnt = 0;
                ChatWait = 0f;
                return true;
            }
        }
        Debug.Log("終了チェック：次へ " + nextMoveMode + " " + name);
        if (nextMoveMode != MoveMode.None)
        {
            ChangeMoveMode(nextMoveMode);
        }
        if (nextActionMode != ActionMode.None)
        {
            isMoveMode = MoveMode.Action;
            isActionMode = nextActionMode;
        }
        nextMoveMode = MoveMode.None;
        nextActionMode = ActionMode.None;
        ComeNearTalkReset();
        ChatCnt = 0;
        ChatWait = 0f;
        return false;
    }

    /// <summary>
    /// Shows a mood particle for the player's contact, based on this character's likability toward
    /// the player's ID. Above 70 the heart shows, a chat line is picked by level (90 or more, 100
    /// or more), and the character starts defending the player. From 0 upward with positive mood
    /// the fun particle shows; negative likability or mood shows anger. For example, 95 gives the
    /// heart, the line for 90 and DefendStart.
    /// </summary>
    void CheckMoodParticle()
    {
        // While fleeing, every particle is hidden and no new one is spawned.
        if (isMoveMode == MoveMode.Runaway)
        {
            if (m_ParticleAnger != null && m_ParticleAnger.activeSelf)
            {
                m_ParticleAnger.SetActive(false);
            }
            if (m_ParticleFun != null && m_ParticleFun.activeSelf)
            {
                m_ParticleFun.SetActive(false);
            }
            if (m_ParticleHeart != null && m_ParticleHeart.activeSelf)
            {
                m_ParticleHeart.SetActive(false);
            }
            return;
        }
        if (isMoveMode == MoveMode.Attack || isMoveMode == MoveMode.Chase)
        {
            if (m_ParticleFun != null && m_ParticleFun.activeSelf)
            {
                m_ParticleFun.SetActive(false);
            }
            if (m_ParticleHeart != null && m_ParticleHeart.activeSelf)
            {
                m_ParticleHeart.SetActive(false);
            }
            return;
        }
        int LikeCheck = m_CharacterStatus.Likability[SystemManager.Instance.m_CharacterStatus.ID];
        
        if (LikeCheck > 70)
        {
            if (m_ParticleHeart == null)
            {
                m_ParticleHeart = UnityEngine.Object.Instantiate(ParticleManager.Instance.Heart.gameObject);
                m_ParticleHeart.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));
                m_ParticleHeart.transform.localPosition = UnityEngine.Vector3.zero;
                Invoke("HideParticle", 10f);
                if (LikeCheck >= 100)
                {
                    if (isMoveMode != MoveMode.Defend)
                    {
                        if (m_CharacterStatus.Sex == 0)
                        {
                            m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("お前のすべてが欲しい");
                        }
                        else
                        {
                            m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("あなたが好きでたまらない");
                        }
                        // At 100 or more, roll 0 replaces the line, roll 1 replaces it only for
                        // Sex 1, and roll 2 keeps the line chosen by Sex.
                        int randamNum = UnityEngine.Random.Range(0, 3);
                        if (randamNum == 0)
                        {
                            m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("好きすぎて狂いそう");
                        }
                        if (randamNum == 1)
                        {
                            if (m_CharacterStatus.Sex == 1)
                            {
                                m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("私は あなたのものです");
                            }
                        }
                        m_chatEvent.Chat(m_chatEvent.str_Aisatu, 10f);
                    }
                    m_RigidbodyCC.TryStartGenericAnime("", "talk_surprise02", false, false);
                }
                else if (LikeCheck >= 90)
                {
                    if (isMoveMode != MoveMode.Defend)
                    {
                        m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("大好き♪");
                        m_chatEvent.Chat(m_chatEvent.str_Aisatu, 10f);
                    }
                }
                else
                {
                    m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("好き。");
                    m_chatEvent.Chat(m_chatEvent.str_Aisatu, 10f);
                }
                m_CharacterStatus.SetShapeMouthSmile(0f);
                DefendStart(SystemManager.Instance.m_Character);
            }
        }
        else if (LikeCheck >= 0 && m_CharacterStatus.isMood > 0 && m_ParticleFun == null)
        {
            m_ParticleFun = UnityEngine.Object.Instantiate(ParticleManager.Instance.Fun.gameObject);
            m_ParticleFun.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));
            m_ParticleFun.transform.localPosition = UnityEngine.Vector3.zero;
            Invoke("HideParticle", 10f);
        }
        else if (LikeCheck < 0 || m_CharacterStatus.isMood < 0)
        {
            if (m_ParticleAnger == null)
            {
                m_ParticleAnger = UnityEngine.Object.Instantiate(ParticleManager.Instance.Anger.gameObject);
                m_ParticleAnger.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));
                m_ParticleAnger.transform.localPosition = UnityEngine.Vector3.zero;
                Invoke("HideParticle", 10f);
            }
        }
    }

    /// <summary>
    /// Invoked 10 s after a particle spawns; it hides all three particles, not only the new one.
    /// </summary>
    void HideParticle()
    {
        if (m_ParticleAnger != null && m_ParticleAnger.activeSelf)
        {
            m_ParticleAnger.SetActive(false);
        }
        if (m_ParticleFun != null && m_ParticleFun.activeSelf)
        {
            m_ParticleFun.SetActive(false);
        }
        if (m_ParticleHeart != null && m_ParticleHeart.activeSelf)
        {
            m_ParticleHeart.SetActive(false);
        }
    }
    /// <summary>
    /// Forwards to the shared small-trigger handler, enables Sit on Sit-layer contact, turns the
    /// capsule into a trigger when SitDisableColFlag is set, and stops walking in WalkStop areas
    /// unless fighting, panicking or fleeing.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        OnTriggerEnterSmall(col);
        if (m_Sit != null && LayerMask.LayerToName(col.gameObject.layer) == "Sit")
        {
            m_Sit.enabled = true;
        }
        if (SitDisableColFlag && m_CapsuleCollider.enabled)
        {
            ActiveCol(false);
        }
        if (col.tag == "WalkStop"&& isMoveMode!=MoveMode.Attack && isMoveMode != MoveMode.Chase && isMoveMode != MoveMode.Pannic && isMoveMode != MoveMode.Runaway)
        {
            WalkStop = true;
        }

    }
    /// <summary>
    /// When this is the player, contact with an Enemy or Character 1/2 object is also forwarded to
    /// that object's AI with the player's capsule, so the NPC runs its own reaction. Combat then
    /// follows only when exactly one side is tagged Enemy.
    /// </summary>
    public void OnTriggerEnterSmall(Collider col)
    {
        if (tag == "Player")
        {
            if (col.tag != "Enemy" && col.tag != "Character 1" && col.tag != "Character 2")
            return;
            CharacterAI otherAI = col.gameObject.GetComponent<CharacterAI>();
            if (otherAI != null)
            {
                otherAI.OnTriggerEnterSmall(m_CapsuleCollider);
            }
        }
        // Trigger colliders and a disabled component are ignored, so only solid body contact
        // counts.
        if (col.isTrigger || !enabled)
            return;
        tagID m_tagID = GetTagID(col.tag);
        
        if(m_tagID == tagID.Player)
        {
            CheckMoodParticle();
        }
        if (m_tagID != tagID.None)
        {
            if (isPurposeMode == PurposeMode.Defender || isPurposeMode == PurposeMode.Attacker || isMoveMode == MoveMode.Attack || isMoveMode == MoveMode.Defend)
            {
                if (isMoveMode == MoveMode.Return)
                {
                    Debug.Log("m_tagID=" + m_tagID + " tagID.Point=" + tagID.Point);
                    if (m_tagID == tagID.Point && Agent_Target != null && Agent_Target.position == col.transform.position)
                    {
                        NavReturned = true;
                    }
                }
                // Proceeds only when exactly one of the two is tagged Enemy: two non-enemies
                // return here, and two enemies return on the next check.
                if (GetTagID(tag) != tagID.Enemy && m_tagID != tagID.Enemy)
                    return;
                if (GetTagID(tag) == tagID.Enemy && m_tagID == tagID.Enemy)
                    return;
                if (m_tagID != tagID.Point)
                {
                    AttackerAdd(col.gameObject);
                    ChangeMoveMode(MoveMode.Attack);
                    AttackTime = 0f;
                    Agent_Target = col.gameObject.transform;
                     
                // Re-enables the agent and clears any old path so Attack starts from the current
                // position.
                NavMeshSwitch(true, true);
                if (m_Agent.hasPath)
                {
                    m_Agent.ResetPath();
                }
                // FreezeAll comes from CharaView hiding the character; it is replaced by
                // rotation-only freezing so the body can move again.
                if (m_Rigidbody.constraints == RigidbodyConstraints.FreezeAll)
                {
                    m_Rigidbody.constraints = RigidbodyConstraints.None;
                    m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                }

            }
                
            }
            

        }
    }
    public void OnTriggerEnterMiddle(Collider col)
    {
        ChaseTriggerEnter(col);
    }
    void OnTriggerExit(Collider col)
    {
        if (!enabled)
            return;
        OnTriggerExitSmall(col);
        if (col.tag == "WalkStop")
        {
            WalkStop = false;
        }
	}
	/// <summary>
	/// A non-enemy forwards an Enemy's exit to that enemy's AI. A fighter whose newest attacker
	/// walks away alive queues a Chase.
	/// </summary>
	public void OnTriggerExitSmall(Collider col)
    {
        if(tag!="Enemy" && col.tag=="Enemy")
        {
            CharacterAI otherAI = col.gameObject.GetComponent<CharacterAI>();
            if (otherAI != null)
            {
                otherAI.OnTriggerExitSmall(m_CapsuleCollider);
            }
        }
        if (col.isTrigger || !enabled)
            return;
        switch (GetTagID(col.tag))
        {
            case tagID.None:
                break;
            case tagID.Point:
                break;
            default:
				if (isPurposeMode == PurposeMode.Defender || isPurposeMode == PurposeMode.Attacker || isPurposeMode == PurposeMode.Catcher)
                {
                    if (isPurposeMode == PurposeMode.Defender || isPurposeMode == PurposeMode.Attacker)
                    {
                        if(isMoveMode==MoveMode.Attack && m_Attacker[0]==col.gameObject && m_Attacker[0].GetComponent<Health>().CurrentHealth > 0f)
                        {
                            nextMoveMode = MoveMode.Chase;
                        }
                    }

                }
                break;
        }
    }

    public void OnTriggerExitMiddle(Collider col)
    {
        if (isPurposeMode == PurposeMode.Defender)
        {
            if (DefendHuman && col.gameObject == DefendCharacter)
            {
                DefendReturned = false;
            }
        }
    }
	/// <summary>
	/// Leaving the big trigger runs the exit logic and, with ActiveOnVisible set, tells
	/// SystemManager this character is out of view.
	/// </summary>
	public void OnTriggerExitBig(Collider col)
    {
		TriggerExit (col);
        if (m_CharacterStatus.ActiveOnVisible)
        {
            SystemManager.Instance.CharacterUnVisible(this.gameObject);
        }
    }
	/// <summary>
	/// Maps the fixed tag strings to tagID; any other tag gives None, which the handlers ignore.
	/// </summary>
	tagID GetTagID(string tag)
    {
        if(tag== "Player") { return tagID.Player; }
		if(tag=="Character 1"){ return tagID.Character1; }
        if (tag == "Character 2") { return tagID.Character2; }
        if (tag=="Enemy"){ return tagID.Enemy; }
		if(tag=="Point"){ return tagID.Point; }
        return tagID.None;
    }
    /// <summary>
    /// Middle-trigger entry. It ignores None and Point tags and requires both sides alive, and the
    /// other object must have Health. Non-enemy fighters only react to enemies while not already
    /// defending or attacking. Enemies react to Player or Character 1 by raising the battle count
    /// and attacking. Visible characters get physics, the agent and IK turned on and look at the
    /// other's head bone, which needs an Animator.
    /// </summary>
    private void ChaseTriggerEnter(Collider col)
    {
        if (!enabled)
            return;
		tagID m_triggertag = GetTagID (col.tag);
		if ( m_triggertag== tagID.None|| m_triggertag == tagID.Point)
            return;
        if (m_Health.CurrentHealth > 0f)
        {
            if (col.gameObject.GetComponent<Health>().CurrentHealth <= 0f)
                return;

            if (isPurposeMode == PurposeMode.Defender || isPurposeMode == PurposeMode.Attacker || isPurposeMode == PurposeMode.Catcher)
            {
                if (GetTagID(tag) != tagID.Enemy)
                {
                    if (m_triggertag != tagID.Enemy)
                        return;
                    if (isMoveMode == MoveMode.Defend || isMoveMode == MoveMode.Attack)
                        return;
                }
                if (GetTagID(tag) == tagID.Enemy)
                {
                    if (m_triggertag != tagID.Player && m_triggertag != tagID.Character1)
                        return;
                    SystemManager.Instance.BattleCntAdd(this.gameObject, true);
                    Agent_Target = col.gameObject.transform;
                    ChangeMoveMode(MoveMode.Attack);
                    Patrol = false;
                }
                if (m_IsRendered._isRendered)
                {
                    CharaView(true);
                    if (m_Agent != null)
                    {
                        m_Agent.enabled = true;
                    }
                    if (m_Agent.enabled && m_naveMeshAgentBridge != null)
                    {
                        m_naveMeshAgentBridge.enabled = true;
                    }
                    if (BoneScriptAnimeAttached)
                    {
                        m_BoneScriptAnimation.enabled = false;
                    }
                }
            }
            else if (m_IsRendered._isRendered)
            {
                CharaView(true);
                if (BoneScriptAnimeAttached)
                {
                    m_BoneScriptAnimation.enabled = false;
                }
            }
            if (m_spmove != null)
            {
                m_spmove.Stop();
            }
            if (m_FinalIKControllerBridge != null)
            {
                m_FinalIKControllerBridge.enabled = true;
            }
            if (m_LookAtIK != null)
            {
                m_LookAtIK.solver.target = col.gameObject.GetComponent<Animator>().GetBoneTransform(HeadBone);
                m_LookAtIK.enabled = true;
            }
            if (m_chatEvent != null)
            {
                m_chatEvent.enabled = true;
            }
        }
    }

    /// <summary>
    /// Big-trigger exit. The player leaving a Defender that has a spline mover starts Return,
    /// unless it is already in PathMotion. An enemy leaving lowers the battle count, and any leaver
    /// other than Character 1 turns chat off.
    /// </summary>
    private void TriggerExit(Collider col)
    {
        if (col.isTrigger || !enabled)
            return;
        tagID m_tagID = GetTagID(col.tag);
		switch (m_tagID)
			{
				case tagID.None:
					break;
				case tagID.Point:
					break;
				default:
                    if (m_Health.CurrentHealth > 0f && m_spmove != null)
                    {
                        if (m_tagID == tagID.Player)
                        {
                            if(isPurposeMode == PurposeMode.Defender && isMoveMode != MoveMode.PathMotion)
                            {
                                ChangeMoveMode(MoveMode.Return);

                            }
                        }
                    }
                    if(m_tagID == tagID.Enemy)
                    {
                        SystemManager.Instance.BattleCntAdd(this.gameObject, false);
                    }
                    if (m_tagID != tagID.Character1)
                    {
                        if (m_chatEvent != null)
                        {
                            m_chatEvent.enabled = false;
                        }
                    }
					break;
		}
	}
    /// <summary>
    /// Restarts a route from its first waypoint on the next patrol step; the Patrol flag and the
    /// waypoints themselves are not touched.
    /// </summary>
    public void ResetPatrol()
    {
        isPatroled = -1;
        PatrolEnd = false;
        MoveComplite = false;
    }

    //巡回先が空なら最初の一つを用意する
    private void PatrolPointFirstSlot()
    {
        if (PatrolPoint == null || PatrolPoint.GetLength(0) == 0)
        {
            PatrolPoint = new Transform[1];
        }
    }

    /// <summary>
    /// Hands movement to the agent together with the character controller and Animator. Both flags
    /// are set to true on entry, so the enabling path below always runs whatever the caller passes.
    /// </summary>
    public void NavMeshSwitch(bool SW, bool AnimatorSW)
    {
        Debug.Log("NavMeshSwitch " + name);
        SW = true;
        AnimatorSW= true;
        // A character frozen by CharaView keeps its controller and Animator off, and an agent with
        // a path moves the transform directly.
        if (m_Rigidbody.constraints == RigidbodyConstraints.FreezeAll)
        {
            if (m_Agent.enabled && m_Agent.hasPath)
            {
                m_Agent.updatePosition = true;
                m_naveMeshAgentBridge.enabled = false;
                m_RigidbodyCC.enabled = false;
                m_Animator.enabled = false;
            }
            return;
        }
        if (SW)
        {
            // Syncs the agent to the body before enabling it, so it does not pull the character
            // back to a stale position.
            if (!m_Agent.updatePosition)
            {
                m_Agent.nextPosition = transform.position;
            }
            m_Agent.updatePosition = !m_RigidbodyCC.enabled;
            m_Agent.nextPosition = transform.position;
        }
        if (m_Agent == null)
        {
            Debug.Log("m_Agent=null "+name);
        }
        m_Agent.enabled = SW;
        m_naveMeshAgentBridge.enabled = (SW && AnimatorSW) ? true : false;
        if (!m_Agent.enabled)
        {
            m_naveMeshAgentBridge.enabled = false;
        }
        m_Rigidbody.isKinematic = !AnimatorSW;
        m_RigidbodyCC.enabled = AnimatorSW;
        if (!m_Rigidbody.isKinematic)
        {
            if (m_Rigidbody.useGravity && !m_CapsuleCollider.enabled)
            {
                m_CapsuleCollider.enabled = true;
                m_CapsuleCollider.isTrigger = false;
            }
        }
        m_Animator.enabled = AnimatorSW;
        if (SW && m_spmove != null)
        {
            m_spmove.Stop();
        }
    }
    /// <summary>
    /// Stops the path, detaches the agent from the transform and disables it and its bridge; the
    /// controller keeps control of the body.
    /// </summary>
    public void NavMeshOFF()
    {
        if (m_Agent.hasPath)
        {
            m_Agent.isStopped = true;
        }
        if(m_Agent.enabled)
        {
            m_Agent.updatePosition = false;
        }
        m_Agent.enabled = false;
        m_naveMeshAgentBridge.enabled = false;
        Debug.Log("NavMeshOFF "+name);
    }
    /// <summary>
    /// Reaction to a hit. It refreshes weapon flags and decides revenge. A hit from an attacker
    /// this character likes is ignored while health is above 85; for example, at 90 nothing happens
    /// and at 80 it reacts. A recorded attacker leads to an attack (role switch after 1 s) or a
    /// flight after 1 s, and the neighbours are alerted after 0.2 s.
    /// </summary>
    public void OnDamage(GameObject Attacker)
    {
        if (Attacker != null)
        {
            HasWeaponCheck();
            bool isRevenge = RevengeCheck();
            CharacterStatus m_CharacterStatus_Attacker = Attacker.GetComponent<CharacterStatus>();
            if(m_CharacterStatus_Attacker !=null && m_CharacterStatus_Attacker.ID !=-1 && m_CharacterStatus.Likability[m_CharacterStatus_Attacker.ID] > 0 && m_Health.CurrentHealth> 85f)
            {
                return;
            }
            AttackerAdd(Attacker);
            if (isRevenge)
            {
                Agent_Target = Attacker.transform;
            }
            if (name.IndexOf("Keikan")>=0)
            {
                Debug.Log("OnDamage Keikan Revenge="+isRevenge+ " HasWeapon= "+HasWeapon+" "+ name);
                PoliceManager.Instance.KeikanChase(true, Attacker);

            }
            if (isRevenge)
            {
                //武器あり
                    ChangeMoveMode(MoveMode.Attack);
                    Invoke("AttackerStart", 1);
            }
            else
            {
                //武器なし
                    Patrol = false;
                    Invoke("RunawayStart", 1);
            }
				Invoke("AlertColInvoke", 0.2f);
        }
    }
    /// <summary>
    /// Invoked 1 s after a revenge hit; switches the role to Attacker and restarts the attack
    /// timer.
    /// </summary>
    private void AttackerStart()
    {
        isPurposeMode = PurposeMode.Attacker;
        AttackTime = 0;
    }
    /// <summary>
    /// Starts fleeing at speed 3; Runaway does the setup on its first call.
    /// </summary>
    public void RunawayStart()
    {
        ChangeMoveMode(MoveMode.Runaway);
        WalkStop = false;
        Speed = 3f;
    }
    /// <summary>
    /// Ignores attackers whose name equals this one's. Duplicates are kept. For example, [A, B, C,
    /// D] plus E becomes [E, A, B, C].
    /// </summary>
    public void AttackerAdd(GameObject attacker)
    {
        if (attacker.name == name)
            return;
        for (int num = m_Attacker.GetLength(0) - 1; num > 0; num--)
        {
            m_Attacker[num] = m_Attacker[num - 1];
        }
        m_Attacker[0] = attacker;
    }
    /// <summary>
    /// Clears all attackers and lowers the battle count for this character.
    /// </summary>
    public void AttackerReset()
    {
        for (int cnt = 0; cnt < m_Attacker.GetLength(0); cnt++)
        {
            m_Attacker[cnt] = null;
        }
        SystemManager.Instance.BattleCntAdd(this.gameObject, false);
    }
    /// <summary>
    /// Overwrites each dead attacker with its successor, or with null at the last slot, without
    /// shifting the rest. For example, [A dead, B, C, D] becomes [B, B, C, D]. Dead Enemy-tagged
    /// attackers lower the battle count.
    /// </summary>
    void AttackerCheck()
    {
        for (int cnt = 0; cnt < m_Attacker.GetLength(0); cnt++)
        {
            if (m_Attacker[cnt] == null)
            {
                continue;
            }
            Health m_HealthAttacker = m_Attacker[cnt].GetComponent<Health>();
            if (m_HealthAttacker == null)
            {
                continue;
            }
            if (m_HealthAttacker.CurrentHealth <= 0f)
            {
				if (m_Attacker [cnt].tag == "Enemy") {
                    SystemManager.Instance.BattleCntAdd(this.gameObject, false);
                }
                if (cnt == m_Attacker.GetLength(0) - 1)
                {
                    m_Attacker[cnt] = null;
                }
                else
                {
                    m_Attacker[cnt] = m_Attacker[cnt + 1];
                }
            }
        }
    }

    /// <summary>
    /// Stops generic animations, the Fall ability and Sleep. The Animator is switched on during the
    /// stop calls and then returned to its earlier state.
    /// </summary>
    private void StopAbilities()
    {
        bool myAnimOn = true;
        if (!m_Animator.enabled)
        {
            myAnimOn = false;
            m_Animator.enabled = true;
        }
        m_RigidbodyCC.TryStopGenericAnime();
        m_RigidbodyCC.TryStopAllGeneric();
        if (m_Fall != null)
        {
            m_RigidbodyCC.TryStopAbility(m_Fall);
        }
        if (!myAnimOn)
        {
            m_Animator.enabled = false;
        }
        if (m_Sleep != null)
        {
            m_Sleep.StopAbility();
        }
    }

    /// <summary>
    /// Central mode switch. Every call clears the Runaway start flag and GotoCnt, then runs the
    /// setup for the new mode. Defend needs Agent_Target to carry CharacterStatus. Attack targets
    /// the newest attacker. Return clears attackers and queues PathMotion. Runaway drops queued
    /// work. Action starts the queued action, and any other mode clears SitFlag.
    /// </summary>
    public void ChangeMoveMode(MoveMode movemode)
    {
        if (movemode== MoveMode.Defend)
        {
            isDefendCharaDrive = false;
            isDefendCharaSit = false;
            isDefendCharaSleep = false;
        }
        isMoveMode = movemode;
        RunawayStartFlag = false;
        GotoCnt = 0;
        if (movemode==MoveMode.Idle)
        {
            StopAbilities();
            isActionMode = ActionMode.None;
            if (m_Agent.enabled && m_Agent.hasPath)
            {
                m_Agent.isStopped = true;
            }
            Patrol = false;
        }
        if (movemode == MoveMode.Defend)
        {
            StopAbilities();
            NavMeshSwitch(true, true);
            if (m_Agent.speed <1f)
            {
                m_Agent.speed = 3f;
            }
            isActionMode = ActionMode.None;
            // Agent_Target must already point at the character to defend; DefendStart sets it
            // first for this reason.
            DefendCharacter = Agent_Target.gameObject;
            DefendCharacter.GetComponent<CharacterStatus>().AddDefenderChara(this.gameObject);
            Patrol = false;
        }
	    if (movemode==MoveMode.Chase)
        {
            if (m_Sit != null)
            {
                m_Sit.StopAbility();
            }
            StopAbilities();
            NavMeshSwitch(true, true);
            isActionMode = ActionMode.None;
            Patrol = false;
        }
        if (movemode == MoveMode.Attack)
        {
            if(m_Sit!=null)
            {
                m_Sit.StopAbility();
            }
            StopAbilities();
            if (m_Attacker[0] != null)
            {
                Agent_Target = m_Attacker[0].transform;
            }
            BattleBGMCheck();
            if(m_RagdollGenerater!=null && !m_RagdollGenerater.isRagDoll)
            {
                CharaView(true);
            }
            CheckMoodParticle();
            isActionMode = ActionMode.None;
            Patrol = false;
            // The agent stops driving position and is zeroed, so Attack's LookAt and item use work
            // from where the body actually stands.
            m_Agent.updatePosition = false;
            m_Agent.nextPosition = transform.position;
            m_Agent.velocity = Vector3.zero;
        }
        if (movemode == MoveMode.Return)
        {
            AttackerReset();
            nextMoveMode = MoveMode.PathMotion;
            m_Agent.enabled = true;
            if (DefendHuman==true)
            {
				// DefendPoint, when set, overrides the defended character as the Return
				// destination.
				Agent_Target = DefendCharacter.transform;
                
            }
            if (DefendPoint != null)
            {
                Agent_Target = DefendPoint;
            }
            m_Agent.destination = Agent_Target.position;
            Patrol = false;
        }
        if (movemode == MoveMode.PathMotion)//リターン中のとき
        {
            m_spmove.moveToPath = true;
            m_spmove.StartMove();
            nextMoveMode = MoveMode.None;
            NavReturned = false;
            m_Agent.ResetPath();
            Agent_Target = null;
        }
        if (movemode == MoveMode.Runaway)
        {
            CheckMoodParticle();
            StopAbilities();
            nextMoveMode = MoveMode.None;
            nextActionMode = ActionMode.None;
            NavReturned = false;
            Patrol = false;
        }
        if (movemode == MoveMode.Goto)
        {
            Debug.Log(name+" Movemode.Goto");
            StopAbilities();
        }
        if (movemode == MoveMode.Action)
        {
            if (nextActionMode != ActionMode.None)
            {
                isActionMode = nextActionMode;
                nextActionMode = ActionMode.None;
                Patrol = false;
            }
        }
		else
		{
			SitFlag = false;
		}

    }

    /// <summary>
    /// Raises the battle count when the target is the player, matched by object name, and this
    /// character is alive.
    /// </summary>
    private void BattleBGMCheck()
    {
        if (Agent_Target != null)
        {
            if (Agent_Target.gameObject.name == SystemManager.Instance.m_Character.name)
            {
                if (m_Health.CurrentHealth > 0f)
                {
                    SystemManager.Instance.BattleCntAdd(this.gameObject, true);
                }
            }
        }
    }
    /// <summary>
    /// Board-writing route. It walks in Point mode with a 0.5 squared arrival radius (about 0.71
    /// units) and ramps Speed back up by 0.1 per step. At each point it stops, moves the
    /// grandparent of GameObjects[i] to one of six ItagakiPos slots, reveals GameObjects[i] after 1
    /// s, faces the point and starts the Itagaki generic ability.
    /// </summary>
    void Itagaki(Transform[] PointTrms, GameObject[] Objs)
    {
        if (Patrol)
        {
            // The route ends only once the last writing animation has stopped.
            if (PatrolEnd && !m_RigidbodyCC.GetComponent<Generic>().IsActive)
            {
                if (m_RigidbodyCC.enabled)
                {
                    Debug.Log("板書きパトロール終わった止める。"+name);
                    StopMove();
                }
                MoveComplite = true;
                Patrol = false;
                CheckComplite();
            }
            if (PatrolPoint.GetLength(0) > 0 && m_Health.CurrentHealth > 0f && !PatrolEnd)
            {
                if (isPatroled == -1)
                {
                    if (m_Sit != null)
                    {
                        if (m_Sit.IsActive)
                        {
                            m_Sit.StopAbility();
                        }
                    }
                    isPatroled++;
                    Agent_Target = PatrolPoint[isPatroled];
                    if (m_IsRendered != null)
                    {
                        m_IsRendered.isNavMesh = false;
                    }
                    Speedtmp = Speed;
                    if (m_LookAtIK != null)
                    {
                        m_LookAtIK.enabled = false;
                    }
                }
                if (isPatrolMode == PatrolMode.Point)
                {
                    m_Agent.enabled = false;
                    m_naveMeshAgentBridge.enabled = false;
                    m_Animator.enabled = m_RigidbodyCC.enabled;
                    distance = (transform.position - Agent_Target.position).sqrMagnitude;
                    if (distance > 0.5f)
                    {
                        if (Speed < Speedtmp)
                        {
                            Speed += 0.1f;
                        }
                        Vector3 velocity = Vector3.zero;
                        Vector3 destinationOffset;
                        destinationOffset = new Vector3(Agent_Target.position.x, transform.position.y, Agent_Target.position.z);
                        if (m_RigidbodyCC.enabled)
                        {
                            tmptrm.transform.localPosition = transform.localPosition;//キャラの向き
                            tmptrm.transform.localRotation = transform.localRotation;//キャラの位置
                            tmptrm.transform.LookAt(destinationOffset);
                            Quaternion moveRotation = Quaternion.Slerp(transform.localRotation, tmptrm.transform.localRotation, Time.deltaTime * Speed * Speed);
                            velocity = m_Transform.InverseTransformPoint(Agent_Target.position);
                            velocity.y = 0;
                            if (velocity.sqrMagnitude > 1)
                            {
                                velocity.Normalize();
                                if (distance < 1) { velocity *= m_ArriveRampDownCurve.Evaluate(1 - distance); }
                            }
                            m_Rigidbody.isKinematic = false;
                            m_CapsuleCollider.enabled = true;
                            m_RigidbodyCC.Move(velocity.x * Speed, velocity.z * Speed, moveRotation);
                        }
                        else
                        {
                            transform.LookAt(destinationOffset);
                            m_Rigidbody.isKinematic = true;
                            m_CapsuleCollider.enabled = false;
                            transform.position = Vector3.MoveTowards(transform.position, Agent_Target.position, Time.deltaTime * Speed * 4f);
                        }

                    }
                }
                if (Agent_Target != null && isPatrolMode == PatrolMode.Point)
                {
                    if (distance < 0.5f)
                    {
                            // Speed drops to 0 on arrival and is saved first. For example, 0.5 is
                            // restored after five steps of +0.1 on the way to the next point.
                            if (Speed > 0f)
                        {
                            Speedtmp = Speed;
                            Speed = 0f;
                        }

                        
                        if (GameObjects.GetLength(0) > isPatroled)
                        {
                            Debug.Log("PatrolPoint_localPosition.x "+ PatrolPoint[isPatroled].transform.localPosition.x + PatrolPoint[isPatroled].transform.localPosition.y +"  PatrolPoint_localPosition.y name=" + PatrolPoint[isPatroled].name);
                            Transform itagakiParent;
                            itagakiParent = GameObjects[isPatroled].transform.parent.parent.transform;
                            // The slot is chosen by the waypoint's local x (below -10 or above -5)
                            // and y band (below 2, 3 to 6, above 7). For example, (-12, 4) selects
                            // slot 2; values between the bands match none and leave the parent
                            // where it is.
                            if (PatrolPoint[isPatroled].transform.localPosition.x < -10f && PatrolPoint[isPatroled].transform.localPosition.y < 2f)
                            {
                                itagakiParent.localPosition = SchoolItagakiManager.Instance.ItagakiPos[0].localPosition;
                                Debug.Log("1-1" + SchoolItagakiManager.Instance.ItagakiPos[0].localPosition);
                            }
                            if (PatrolPoint[isPatroled].transform.localPosition.x > -5f && PatrolPoint[isPatroled].transform.localPosition.y < 2f)
                            {
                                itagakiParent.localPosition = SchoolItagakiManager.Instance.ItagakiPos[1].localPosition;
                                Debug.Log("1-2" + SchoolItagakiManager.Instance.ItagakiPos[1].localPosition);
                            }
                            if (PatrolPoint[isPatroled].transform.localPosition.x < -10f && (PatrolPoint[isPatroled].transform.localPosition.y > 3f && PatrolPoint[isPatroled].transform.localPosition.y < 6f))
                            {
                                itagakiParent.localPosition = SchoolItagakiManager.Instance.ItagakiPos[2].localPosition;
                                Debug.Log("1-1" + SchoolItagakiManager.Instance.ItagakiPos[2].localPosition);
                            }
                            if (PatrolPoint[isPatroled].transform.localPosition.x > -5f && (PatrolPoint[isPatroled].transform.localPosition.y > 3f && PatrolPoint[isPatroled].transform.localPosition.y < 6f))
                            {
                                itagakiParent.localPosition = SchoolItagakiManager.Instance.ItagakiPos[3].localPosition;
                                Debug.Log("1-2" + SchoolItagakiManager.Instance.ItagakiPos[3].localPosition);
                            }
                            if (PatrolPoint[isPatroled].transform.localPosition.x < -10f && PatrolPoint[isPatroled].transform.localPosition.y > 7f)
                            {
                                itagakiParent.localPosition = SchoolItagakiManager.Instance.ItagakiPos[4].localPosition;
                                Debug.Log("1-1" + SchoolItagakiManager.Instance.ItagakiPos[4].localPosition);
                            }
                            if (PatrolPoint[isPatroled].transform.localPosition.x > -5f && PatrolPoint[isPatroled].transform.localPosition.y > 7f)
                            {
                                itagakiParent.localPosition = SchoolItagakiManager.Instance.ItagakiPos[5].localPosition;
                                Debug.Log("1-2" + SchoolItagakiManager.Instance.ItagakiPos[5].localPosition);
                            }
                            ItagakiNum = isPatroled;
                            Invoke("ItagakiInvoke", 1f);
                        }
                        transform.localRotation = Quaternion.Euler(new Vector3(0, PatrolPoint[isPatroled].transform.localEulerAngles.y, 0));
                        isPatroled++;  
						if (!PatrolEnd) {

							m_RigidbodyCC.TryStopAllAbilities ();
							m_RigidbodyCC.TryStartGeneric ("Itagaki");
						} 
						if(m_LookAtIK!=null){m_LookAtIK.enabled=false;}
                        bool isEnd = false;
                        if (PatrolPoint.GetLength(0) <= isPatroled)
                        {
                            isEnd = true;
                        }
                        else if (PatrolPoint[isPatroled] == null)
                        {
                            isEnd = true;
                        }
                        if (isEnd)
                        {
                            if (PatrolLoop)
                            {
                                isPatroled = 0;
                            }
                            else
                            {
                                PatrolEnd = true;
                            }
                        }
                        if (!PatrolEnd && !isEnd)
                        {
                            Agent_Target = PatrolPoint[isPatroled];
                        }
                    }
                }
            }
            return;
        }
    }
    /// <summary>
    /// Invoked 1 s after arrival; reveals the object for the remembered waypoint.
    /// </summary>
    public void ItagakiInvoke()
    {
        if (GameObjects.GetLength(0) > ItagakiNum)
        {
            GameObjects[ItagakiNum].SetActive(true);
        }
    }

    /// <summary>
    /// Revenge needs an armed character that also has the Kougeki personality, a negative mood or
    /// the Revenge flag.
    /// </summary>
    bool RevengeCheck()
    {
        //キレやすい性格
        if (m_CharacterStatus.isPersonality == CharacterStatus.Personality.Kougeki || m_CharacterStatus.isMood < 0 || m_CharacterStatus.Revenge)
        {
            if (HasWeapon)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Flight. The first call stops abilities and chooses a destination: with 3-in-4 odds it goes
    /// home and queues SleepDiss, unless HomePoint's name contains either excluded substring,
    /// otherwise it goes to a runaway point and queues Ducking. It then shouts and ducks. Later
    /// calls wait to arrive within about 1.41 units, possibly report the player to police, then
    /// switch the mode to None before CheckComplite, because CheckComplite does nothing while in
    /// Runaway.
    /// </summary>
    void Runaway()
    {
        if (m_Agent == null) { return; }
        m_Agent.speed = 3f;
        if (!RunawayStartFlag)
        {
            RunawayStartFlag = true;
            m_RigidbodyCC.TryStopAllAbilities();
            isActionMode = ActionMode.None;
            Patrol = false;

            int RunawayPointNum = AI_MovePointManager.Instance.RunawayPoint.GetLength(0);
            if (m_CharacterStatus.HomePoint != null && UnityEngine.Random.Range(0, 4) < 3 && m_CharacterStatus.HomePoint.name.IndexOf("N_BiruBigGenkan") == -1 && m_CharacterStatus.HomePoint.name.IndexOf("Apart") == -1)
            {
                NavMeshStart(m_CharacterStatus.HomePoint);
                nextMoveMode = MoveMode.Action;
                nextActionMode = ActionMode.SleepDiss;
            }
            else
            {
                nextActionMode = ActionMode.Ducking;
                // Point 0 is chosen with 1/3 odds and point 1 with 2/3. If the chosen one is
                // within about 4.47 units, the other is used; for example, 0 becomes -1 and wraps
                // to 1.
                int candidate = UnityEngine.Random.Range(0, 3);
                if (candidate > 0) { candidate = 1; }
                Transform tarPoint = AI_MovePointManager.Instance.RunawayPoint[candidate];
                Vector3 distance_v3 = tarPoint.transform.position - this.transform.position;
                if (distance_v3.sqrMagnitude < 20f)
                {
                    candidate = candidate - 1;
                    if (candidate < 0) { candidate = candidate + 2; }
                    tarPoint = AI_MovePointManager.Instance.RunawayPoint[candidate];
                }
                NavMeshStart(tarPoint);
            }
            if (m_chatEvent != null)
            {
                m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Heeelp!!"), 5f);
                if (m_CharacterStatus.Sex == 0)
                {
                    m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("Nooooo!!");
                }
                if (m_CharacterStatus.Sex == 1)
                {
                    m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("What's!?");
                }
                Speed = 3f;
            }
            m_RigidbodyCC.TryStartGenericAnime("Ducking", "Ducking", false, true);
            isDucking = true;
        }
        else
        {
            // Ducking ends 1 s after the agent has a ready path; this is invoked again on every
            // step until then.
            if(m_Agent.hasPath && !m_Agent.pathPending && isDucking)
            {
                Invoke("DuckingOFF", 1.0f);

            }
            if (!m_Agent.enabled)
            {
                NavMeshSwitch(true, true);
            }
            Vector3 distance_v3 = transform.position - Agent_Target.position;
            if (distance_v3.sqrMagnitude < 2f)
            {
                if (Agent_Target.name.IndexOf("Kouban")>=0)
                {
                    if (m_Attacker[0] != null)
                    {
                        if (m_Attacker[0].tag == "Player")
                        {
                            if (PoliceManager.Instance.KeikanChase(false, m_Attacker[0]))
                            {
                                SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey("警察に通報された！注意！"));
                            }
                            else
                            {
                                PoliceManager.Instance.PoliceDie(GetAttacker());
                            }
                        }
                    }
                }
                ChangeMoveMode(MoveMode.None);
                CheckComplite();
            }
        }
    }

    void DuckingOFF()
    {
        m_RigidbodyCC.TryStopGenericAnime();
        isDucking = false;
    }

    /// <summary>
    /// Invoked 0.2 s after damage to alert characters within 25 units.
    /// </summary>
    void AlertColInvoke()
    {
        AlertCol(25, "Player");
    }

    /// <summary>
    /// Alerts CharacterAI objects in a sphere 1.8 units above this character with the newest
    /// attacker. Layer 2 is Unity's Ignore Raycast layer; switching to it during the query keeps
    /// this character out of its own hits when its layer is in the mask.
    /// </summary>
    public void AlertCol(float radius = 15f, string LayerName = "Player")
    {
        int Mask = LayerMask.GetMask(LayerName);
        if (Colbuffer == null)
        {
            Colbuffer = new Collider[MaxBuffer];
        }
        int MemoryLayer = gameObject.layer;
        gameObject.layer = 2;
        int hitCount = Physics.OverlapSphereNonAlloc(transform.position + new Vector3(0, 1.8f, 0), radius, this.Colbuffer, Mask);
        for (int i = 0; i < hitCount; i++)
        {
            if (Colbuffer[i].gameObject.tag != "Player")
            {
                CharacterAI cai = Colbuffer[i].gameObject.GetComponent<CharacterAI>();
                if (cai != null)
                {
                    cai.AlertReceive(m_Attacker[0], gameObject);
                }

            }
        }
        gameObject.layer = MemoryLayer;
    }
    /// <summary>
    /// Drops the alert when there is no attacker, when both are Enemy, when an Enemy sender reports
    /// a non-enemy, when both names contain Keikan, or when the sender is this character's own
    /// newest attacker. A revenge-capable character records the attacker, stands up and attacks
    /// unless it likes the attacker above 10. Others shout and flee at once.
    /// </summary>
    public void AlertReceive(GameObject Attacker, GameObject Sender)
    {
        if (Attacker == null)
        {
            return;
        }
        if (tag == "Enemy" && Attacker.tag == "Enemy")
        {
            return;
        }
        if(Sender.tag=="Enemy" && Attacker.tag!="Enemy")
        {
            return;
        }

        if (name.IndexOf("Keikan") >= 0 && Attacker.name.IndexOf("Keikan") >= 0 )
        {
            return;
        }
        if (m_Attacker.GetLength(0) > 0 && m_Attacker[0] != null && Sender.name == m_Attacker[0].name)
        {
            return;
        }
        HasWeaponCheck();
        if (RevengeCheck())
        {
            Debug.Log("Attacker.name=" + Attacker.name + " name=" + name);
            if (Attacker.name != name)
            {
                AttackerAdd(Attacker);
            }
            if (m_Sit != null)
            {
                if (m_Sit.IsActive)
                {
                    m_Sit.StopAbility();
                    m_RigidbodyCC.TryStopAllAbilities();
                }
            }

            CharacterStatus m_CharacterStatus_Attacker = Attacker.GetComponent<CharacterStatus>();
            if (m_CharacterStatus_Attacker == null || m_CharacterStatus_Attacker.ID == -1 || m_CharacterStatus.Likability[m_CharacterStatus_Attacker.ID] <= 10)
            {
                isPurposeMode = PurposeMode.Attacker;
                ChangeMoveMode(MoveMode.Attack);
            }
            
            if (m_chatEvent != null)
            {
                m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("停止!"), 5f);
                if (m_CharacterStatus.Sex == 0)
                {
                    m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("哦，你想去！?");
                }
                else
                {
                    m_chatEvent.str_Aisatu = SingletonMonoBehaviour<Localize>.Instance.FindChat("你怎么敢!");
                }
                Speed = 1f;
                m_Agent.speed = 3f;
            }
        }
        else if (m_Agent != null)
        {
            if (isMoveMode != MoveMode.Runaway)
            {
                m_chatEvent.Chat("！？", 10f);
                m_chatEvent.str_Aisatu =  SingletonMonoBehaviour<Localize>.Instance.FindChat("！？");
                if (Attacker == null)
                {
                    return;
                }

                if (Attacker.name != name)
                {
                    AttackerAdd(Attacker);
                }
                ChangeMoveMode(MoveMode.Runaway);
                WalkStop = false;
                Speed = 1f;
            }
        }
    }

    public bool isAttacker()
    {
        return (isMoveMode == MoveMode.Attack || isMoveMode == MoveMode.Chase);
    }
    /// <summary>
    /// Acts when waitcnt exceeds AttackWait, otherwise accumulates time. It faces and aims at the
    /// newest attacker, equips the first available item if none is equipped, and treats Pistol,
    /// Rifle, ShotGun or Rocket names as ranged. It swaps weapons by range and ammo, then chases or
    /// uses the item. With no attacker left, it takes the queued mode or falls back to Goto.
    /// </summary>
    void Attack()
    {
        if (waitcnt > AttackWait && m_Health.CurrentHealth > 0f)
        {
            Debug.Log("攻撃モード開始"+name);
            if (m_RagdollGenerater != null && m_RagdollGenerater.isRagDoll)
            {
                return;
            }
            AttackerCheck();
            if (m_Attacker[0] != null)
            {
                Vector3 destinationOffset = m_Attacker[0].transform.position;
                destinationOffset.y = transform.position.y;
                gameObject.transform.LookAt(destinationOffset);
                Animator m_AttackerAnimator = m_Attacker[0].GetComponent<Animator>();
                Transform Attacker_HeadT, Attacker_ChestT;
                if (m_AttackerAnimator != null)
                {
                    Attacker_HeadT = m_AttackerAnimator.GetBoneTransform(HeadBone);
                    Attacker_ChestT = m_AttackerAnimator.GetBoneTransform(ChestBone);
					if (m_LookAtIK != null)
					{
						m_LookAtIK.solver.target = Attacker_HeadT;
						m_LookAtIK.enabled = true;
					}
					if (m_AIAgent != null)
					{
                        if (Attacker_ChestT != null)
                        {
                            m_AIAgent.Target = Attacker_ChestT.gameObject;
                        }
                        else
                        {
                            m_AIAgent.Target = m_Attacker[0];
                        }
                        m_RigidbodyCC.Aim = true;
						if (m_CharacterIK != null && m_cf2input == null)
						{
							m_CharacterIK.enabled = true;
						}
					}
                }
                List<ItemType> itemTypes = new List<ItemType>();
                m_Inventory.GetAvailableItems(ref itemTypes);
                Debug.Log("Attack itemTypes.Count=" + itemTypes.Count + " " + name);
                Debug.Log("Attack m_Inventory.GetCurrentItem(typeof(PrimaryItemType))=" + m_Inventory.GetCurrentItem(typeof(PrimaryItemType))+ " " + name);
                if (m_Inventory.GetCurrentItem(typeof(PrimaryItemType)) == null)
                {
                    Debug.Log("Attack m_Inventory.GetCurrentItem=" + itemTypes.Count + " " + name);
                    if (itemTypes.Count > 0)
                    {
                        Item firstItem = m_Inventory.GetItem(itemTypes[0]);
                        if (firstItem != null)
                        {
                            PrimaryItemType m_PrimaryItemType = firstItem.ItemType as PrimaryItemType;
                            m_Inventory.EquipItem(m_PrimaryItemType);
                        }
                    }
                }

                Item ItemNow = m_Inventory.GetCurrentItem(typeof(PrimaryItemType));
                ShootableWeaponFlag = false;
                if (ItemNow != null)
                {
                    // Pistol and Rifle are tested on ItemName, while ShotGun and Rocket are tested
                    // on the item's ToString text.
                    ShootableWeaponFlag = (ItemNow.ItemName.IndexOf("Pistol") >= 0
                        || ItemNow.ItemName.IndexOf("Rifle") >= 0
                        || ItemNow.ToString().IndexOf("ShotGun") >= 0
                        || ItemNow.ToString().IndexOf("Rocket") >= 0
                        );
                }
                int isShootableWeaponNum = 0;
                if (ShootableWeaponFlag)
                {
                    isShootableWeaponNum = m_Inventory.GetItemCount(ItemNow.ItemType, false)+ m_Inventory.GetItemCount(ItemNow.ItemType, true);
                }
                Debug.Log("Attack ShootableWeaponFlag" + ShootableWeaponFlag + " " + name);
                ItemHandler itemhandler = GetComponent<ItemHandler>();
                itemhandler.enabled = true;
                // Melee beyond about 4.47 units (squared 20) switches items. A ranged user that
                // also has melee switches within about 1.41 units or when the ammo count is 0.
                if (itemTypes.Count>1&&!ShootableWeaponFlag)
                {
                    Vector3 distanceV3 = m_Attacker[0].transform.position - transform.position;
                    if (distanceV3.sqrMagnitude > 20f)
                    {
                        Debug.Log("Attack 射撃切り替え " + name);
                        m_Inventory.SwitchItem();
                    }
                }
                if (itemTypes.Count > 1 && ShootableWeaponFlag && MeleeWeaponFlag)
                {
                    Vector3 distanceV3 = m_Attacker[0].transform.position - transform.position;
                    if (distanceV3.sqrMagnitude < 2f || isShootableWeaponNum == 0)
                    {
                        Debug.Log("Attack 近接切り替え " + name);
                        m_Inventory.SwitchItem();
                    }
                }

                // Melee reach is a squared distance of 1.8 (about 1.34 units) and ranged reach is
                // 500 (about 22.4 units); beyond these the character chases instead. AttackWait is
                // only lowered when the item use succeeds.
                if (!ShootableWeaponFlag)
                {
                    Vector3 distanceV3_near = m_Attacker[0].transform.position - transform.position;
                    if (distanceV3_near.sqrMagnitude >1.8f)
                    {
                        Debug.Log("Attack 近接遠いので追跡 " + name);
                        Agent_Target = m_Attacker[0].transform;
                        ChangeMoveMode(MoveMode.Chase);
                    }
                    else
                    {
                        if (itemhandler.TryUseItem(typeof(PrimaryItemType)))
                        {
                            Debug.Log(name + " AI MoveMode=Attack TryUseItem");
                            AttackWait = 0.5f;
                        }
                        else if(m_CharacterStatus.m_MeleeWeapon != null)
                        {
                            Debug.Log("AI 近接武器を使うm_MeleeWeapon.tryuse " + m_CharacterStatus.m_MeleeWeapon.TryUse()+" "+name);
                        }
                    }
                }
                if (ShootableWeaponFlag)
                {
                    Vector3 distanceV3_shoot = m_Attacker[0].transform.position - transform.position;
                    if (distanceV3_shoot.sqrMagnitude > 500f)
                    {
                        Debug.Log("Attack 射撃遠いので追跡 " + name);
                        Agent_Target = m_Attacker[0].transform;
                        ChangeMoveMode(MoveMode.Chase);
                    }
                    else
                    {
                        if (itemhandler.TryUseItem(typeof(PrimaryItemType)))
                        {
                            Debug.Log(name + " AI MoveMode=Attack TryUseItem");
                            AttackWait = 0.5f;
                        }
                        else if (m_CharacterStatus.m_MeleeWeapon != null)
                        {
                            Debug.Log("AI 近接武器を使うm_MeleeWeapon.tryuse " + m_CharacterStatus.m_MeleeWeapon.TryUse() + " " + name);
                        }
                    }
                }
            }
            else if (nextMoveMode != MoveMode.None)
            {
                ChangeMoveMode(nextMoveMode);
                nextMoveMode = MoveMode.None;
            }
            else
            {
                ChangeMoveMode(MoveMode.Goto);
            }
            waitcnt = 0f;
        }
        else
        {
            AttackTime += Time.deltaTime;
            waitcnt += Time.deltaTime;
        }
    }
    /// <summary>
    /// Copies AI state from another instance. Arrays and object references are shared, not cloned,
    /// so m_Attacker, PatrolPoint, GameObjects and chatstr become the same arrays as in cai.
    /// m_Health and m_spmove will point at cai's components.
    /// </summary>
    public void DeepCopy(CharacterAI cai)
    {
        //主にスクリプトのコピー部
        isRoom = cai.isRoom;
        AItitle = cai.AItitle;
        isPurposeMode = cai.isPurposeMode;
        PurposeModeOriginal = cai.PurposeModeOriginal;
        isMoveMode = cai.isMoveMode;
        nextMoveMode = cai.nextMoveMode;
        nextTarget = cai.nextTarget;


        nextPurposeMode = cai.nextPurposeMode;
        AttackWait = cai.AttackWait;
        isActionMode = cai.isActionMode;
        nextActionMode = cai.nextActionMode;
        SitEventObj = cai.SitEventObj;
        SleepEventObj = cai.SleepEventObj;
        DefendHuman = cai.DefendHuman;
        DefendCharacter = cai.DefendCharacter;
        DefendPoint = cai.DefendPoint;
        DefendReturned = cai.DefendReturned;
        Patrol = cai.Patrol;
        PatrolLoop = cai.PatrolLoop;
        isPatrolMode = cai.isPatrolMode;
        PatrolPoint = cai.PatrolPoint;
        isPatroled = cai.isPatroled;
        PatrolWait = cai.PatrolWait;
        PatrolCnt = cai.PatrolCnt;
        PatrolEnd = cai.PatrolEnd;
        m_spmove = cai.m_spmove;
        UseSubTriggers = cai.UseSubTriggers;
        m_Health = cai.m_Health;
        isClothChanged = cai.isClothChanged;
        NowPlace = cai.NowPlace;
        waitcnt = cai.waitcnt;
        Agent_Target = cai.Agent_Target;
        Agent_TargetPosOld = cai.Agent_TargetPosOld;
        m_Attacker = cai.m_Attacker;

        StopAnimatorCnt = cai.StopAnimatorCnt;
        Initialized = cai.Initialized;
        AttackTime = cai.AttackTime;
        PositionSame = cai.PositionSame;
        TimePositionSame = cai.TimePositionSame;
        Speed = cai.Speed;
        Speedtmp = cai.Speedtmp;
        CompliteNext = cai.CompliteNext;
        chatstr = cai.chatstr;
        chatDistance = cai.chatDistance;
        NavReturned = cai.NavReturned;
        GameObjects = cai.GameObjects;
        MoveComplite = cai.MoveComplite;
        ChatCnt = cai.ChatCnt;
        ChatWait = cai.ChatWait;
        frameCnt = cai.frameCnt;
        loopWait = cai.loopWait;
        m_MySeat = cai.m_MySeat;
        m_MaxCharacter = cai.m_MaxCharacter;
        RestoreCloth = cai.RestoreCloth;

        VisibleAlways = cai.VisibleAlways;
    }
    /// <summary>
    /// false makes the body kinematic with a trigger capsule and frozen rotation. true makes it
    /// dynamic with a solid capsule and only Y position frozen, which leaves rotation free. Each
    /// last constraints assignment is the one that counts.
    /// </summary>
    void ActiveCol(bool bl)
    {
        if(name.IndexOf("3_2_Tsubasa")>0)
        {
            Debug.Log(name+" ActiveCol"+bl);
        }
        if (!bl)
        {
            m_Rigidbody.isKinematic = true;
            m_CapsuleCollider.isTrigger = true;
            m_Rigidbody.constraints = RigidbodyConstraints.None;
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        }
        else
        {
            m_Rigidbody.isKinematic = false;
            m_CapsuleCollider.isTrigger = false;
            m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        }
    }

    /// <summary>
    /// Sets the destination and, in NavMesh mode, makes sure the agent is on. An invalid path warps
    /// it to the nearest mesh point within 2 units, and SetDestination is only called once the path
    /// status is no longer invalid. Outside NavMesh mode it only records the target.
    /// </summary>
    public void NavMeshStart(Transform trm)
    {
        Agent_Target = trm;
        m_Agent.updatePosition = !m_RigidbodyCC.enabled;
        Debug.Log("NavMeshStart" + name);
        if (!m_Agent.enabled || !m_naveMeshAgentBridge.enabled)
        {
            if (isPatrolMode == PatrolMode.NavMesh)
            {
                NavMeshSwitch(true, true);
            }
        }
        if (isPatrolMode == PatrolMode.NavMesh)
        {
            m_Agent.enabled = true;
            if (m_Agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathInvalid)
            {
                Debug.Log(name + " AI NavMesh SetDestination False Pos=" + this.transform.position + " NavPos=" + m_Agent.nextPosition + " Agent_Target=" + Agent_Target.name + " position=" + Agent_Target.position);
                UnityEngine.AI.NavMeshHit tmpHit;
                if (UnityEngine.AI.NavMesh.SamplePosition(transform.position, out tmpHit, 2f, UnityEngine.AI.NavMesh.AllAreas))
                {
                    m_Agent.Warp(tmpHit.position);
                }
                
            }
            if (m_Agent.pathStatus!=UnityEngine.AI.NavMeshPathStatus.PathInvalid)
            {
                m_Agent.SetDestination(Agent_Target.position);
            }
        }
    }
    /// <summary>
    /// Direct steering used when the agent has no ready path. It disables the agent, steers the
    /// controller toward targets beyond about 1.22 units with forward input doubled, and keeps the
    /// agent's nextPosition synced. A character whose controller is off or whose body is kinematic
    /// is not moved here at all.
    /// </summary>
    void Goto()
    {
        if (m_Agent.hasPath && !m_Agent.pathPending)
        {
            GotoCnt = 0;
            return;
        }
        m_Agent.enabled = false;
        m_naveMeshAgentBridge.enabled = false;
        distance = (transform.position - Agent_Target.position).sqrMagnitude;
        if (distance > 1.5f)
        {
            if (GotoLogON)
            {
                m_chatEvent.Chat("Gotoで移動してるよ！ ", 20f);
            }
            Vector3 velocity = Vector3.zero;
            Vector3 destinationOffset;
            destinationOffset = new Vector3(Agent_Target.position.x, transform.position.y, Agent_Target.position.z);
            if (m_RigidbodyCC.enabled && !m_Rigidbody.isKinematic)
            {
                tmptrm.transform.localPosition = transform.localPosition;//キャラの向き
                tmptrm.transform.localRotation = transform.localRotation;//キャラの位置
                tmptrm.transform.LookAt(destinationOffset);
                Quaternion moveRotation = Quaternion.Slerp(transform.localRotation, tmptrm.transform.localRotation, Time.deltaTime * Speed * Speed);
                velocity = m_Transform.InverseTransformPoint(Agent_Target.position);
                velocity.y = 0;
                if (velocity.sqrMagnitude > 1)
                {
                    velocity.Normalize();
                    if (distance < 1) { velocity *= m_ArriveRampDownCurve.Evaluate(1 - distance); }
                }
                if (!m_CapsuleCollider.isTrigger)
                {
                    m_Rigidbody.isKinematic = false;
                    m_CapsuleCollider.enabled = true;
                }
                // A zero or negative Speed would stall Move, so it is raised to 1.
                if(Speed<=0f) { Speed = 1f; }
                m_RigidbodyCC.Move(velocity.x * Speed, velocity.z * Speed * 2f, moveRotation);
                if (GotoLogON)
                {
                    m_chatEvent.Chat("Gotoで移動してるよ！ 移動中(残り距離 "+distance+") speed="+Speed, 20f);
                }
            }

            m_Agent.updatePosition = !m_RigidbodyCC.enabled;
            m_Agent.nextPosition = transform.position;
            m_Agent.velocity = Vector3.zero;

        }
        else
        {
            if (GotoLogON)
            {
                m_chatEvent.Chat("Gotoで移動してるよ！ 到着", 20f);
            }
            if (m_RigidbodyCC.enabled)
            {
                m_Agent.updatePosition = !m_RigidbodyCC.enabled;
                StopMove();
                m_Agent.nextPosition = transform.position;
            }
            m_Agent.velocity = Vector3.zero;
        }
    }
    /// <summary>
    /// Sets isRoom from substrings found after position 0. Later checks win when several match; for
    /// example, "x_PC_Classroom" ends as Classroom. No match leaves isRoom unchanged.
    /// </summary>
    void GetRoomFromAITitle(string str)
    {
        if (str.IndexOf("Kateika") > 0) { isRoom = Room.Kateika; }
        if (str.IndexOf("Rika") > 0) { isRoom = Room.Rika; }
        if (str.IndexOf("Bijut") > 0) { isRoom = Room.Bijutsu; }
        if (str.IndexOf("PC") > 0) { isRoom = Room.PC; }
        if (str.IndexOf("Ongaku") > 0) { isRoom = Room.Ongaku; }
        if (str.IndexOf("Tosyo") > 0) { isRoom = Room.Tosyo; }
        if (str.IndexOf("Classroom") > 0||str.IndexOf("Kyoshitsu") > 0) { isRoom = Room.Classroom; }
    }
    /// <summary>
    /// Finds a chair for the room inferred from AItitle, or else from earlier schedule titles
    /// walking back from NowState to 1 (index 0 is not checked). Without Instant it walks there as
    /// a one-point Point patrol; with Instant it teleports and sits at once. Either way the seat
    /// becomes the current one, and a Classroom seat also becomes the own seat.
    /// </summary>
    private void SitSeatAuto(bool Instant=false)
    {
        GetRoomFromAITitle(AItitle);
        if (isRoom == Room.None)
        {
            string str;
            int cnt = m_CharacterAI_Time.NowState;
            for (; cnt > 0; cnt--)
            {
                str = m_CharacterAI_Time.GetAITitle(cnt);
                GetRoomFromAITitle(str);
                if (isRoom != Room.None) { break; }
            }
        }
        Debug.Log(name + "Chair Check " + isRoom);
        if (isRoom != Room.None)
        {
            if (m_CharacterStatus.ID < 0)
            {
                Debug.LogError("m_CharacterStatus.IDが設定されていません " + name);
                m_CharacterStatus.ID = 1;
            }
            m_Sit.SetSitObject(ChairManager.Instance.IDCheck(m_CharacterStatus.ID, isRoom));
            Agent_Target = m_Sit.m_SitObject.gameObject.transform;
            ResetPatrol();
            if (!Instant)
            {
                if (PatrolPoint == null || PatrolPoint.GetLength(0) == 0)
                {
                    PatrolPoint = new Transform[1];
                }
                PatrolPoint[0] = Agent_Target;
                Patrol = true;
                isPatrolMode = PatrolMode.Point;
                ChangeMoveMode(MoveMode.Goto);
            }
            // Also teleports 1 unit above the seat when it is farther than about 12.2 units
            // (squared 150). The last test converts CharacterStatus.m_IsRendered to bool, which is
            // false only when that component is missing or destroyed.
            if (Instant || ((Agent_Target.position - transform.position).sqrMagnitude > 150f ||
                !m_CharacterStatus.m_IsRendered))
            {
                this.transform.position = Agent_Target.position+Vector3.up;
            }
            if (Instant)
            {
                m_Sit.StartAbility();
            }

            if (isRoom==Room.Classroom)
            {
                m_MySeat = m_Sit.m_SitObject;
            }
            m_SittingSeat = m_Sit.m_SitObject;
            SitDisableColFlag = true;
        }
    }

    /// <summary>
    /// Returns every spawned prop to ObjectPool and empties the list.
    /// </summary>
    public void WillDestroyObjReset()
    {
        if (WillDestoryObj.Count > 0)
        {
            for (int cnt = 0; cnt < WillDestoryObj.Count; cnt++)
            {
                Opsive.ThirdPersonController.ObjectPool.Destroy(WillDestoryObj[cnt]);
            }
            WillDestoryObj.Clear();
        }
    }

    /// <summary>
    /// Zeroes controller input and body motion; Move runs first so the controller does not reapply
    /// the last input.
    /// </summary>
    public void StopMove()
    {
        m_RigidbodyCC.Move(0f, 0f, Quaternion.LookRotation(transform.forward));
        m_RigidbodyCC.StopMovement();
        m_Rigidbody.velocity = Vector3.zero;
        m_Rigidbody.angularVelocity = Vector3.zero;
        m_Rigidbody.ResetInertiaTensor();
    }
    /// <summary>
    /// Eats the first carried item: it shows it in the right hand, schedules its deletion, heals by
    /// its Recovery, lowers hunger by value/20 (value 100 gives 5), removes it from the list and
    /// freezes for 3 s. DanceRotate restarts at 3.1 s, just after the freeze ends.
    /// </summary>
    public void Eat()
    {
        int choice = 0;
        GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "eat_stand", false, false);
        m_CharacterStatus.items[choice].transform.SetParent(m_CharacterStatus.HandRtrm);
        ItemListManager.Instance.GetItemHandPosition(m_CharacterStatus.items[choice], m_CharacterStatus);
        m_CharacterStatus.items[choice].gameObject.SetActive(true);

        m_CharacterStatus.SetDeleteItem(m_CharacterStatus.items[choice].gameObject);
        m_Health.Heal(m_CharacterStatus.items[choice].Recovery);
        //食事による空腹度解消
        m_CharacterStatus.AddHungry(-m_CharacterStatus.items[choice].value / 20);
        m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Munch munch... Delicious!"),4f);
        m_CharacterStatus.SetShapeSmile(0f);
        m_CharacterStatus.items.Remove(m_CharacterStatus.items[choice]);
        StopTalkWait = 3f;
        if(isActionMode== ActionMode.DanceRotate)
        {
            Invoke("DanceRotateRestart", 3.1f);
        }
    }
    /// <summary>
    /// Schedules a DanceRotate restart 3.1 s later if that action is still current.
    /// </summary>
    public void DanceRotateRestartInvoke()
    {
        if (isActionMode == ActionMode.DanceRotate)
        {
            Invoke("DanceRotateRestart", 3.1f);
        }
    }
        void DanceRotateRestart()
    {
        if (isActionMode == ActionMode.DanceRotate)
        {
            m_RigidbodyCC.TryStartGenericAnime("DanceRotate", "DanceRotate", false, false);
        }
    }
    /// <summary>
    /// Like Eat, but without changing hunger; the item is placed at a fixed hand offset before
    /// ItemListManager positions it.
    /// </summary>
    public void Drink()
    {
        int choice = 0;
        GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "drink_stand", false, false);
        m_CharacterStatus.items[choice].transform.SetParent(m_CharacterStatus.HandRtrm);
        itemsubResetAndVisible(choice);
        ItemListManager.Instance.GetItemHandPosition(m_CharacterStatus.items[choice], m_CharacterStatus);
        m_CharacterStatus.SetDeleteItem(m_CharacterStatus.items[choice].gameObject);
        GetComponent<Health>().Heal(m_CharacterStatus.items[choice].Recovery);

        GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Gulp gulp...Delicious!"), 4f);
        m_CharacterStatus.SetShapeSmile(0f);
        StopTalkWait = 3f;
        if (isActionMode == ActionMode.DanceRotate)
        {
            Invoke("DanceRotateRestart", 3.1f);
        }
        m_CharacterStatus.items.Remove(m_CharacterStatus.items[choice]);
    }
    /// <summary>
    /// 主人公に恋をする
    /// </summary>
    public void LoveUpInstantInvoke()
    {
        // Raises likability toward the player by 70, so the mood check reaches the heart branch
        // whenever the result exceeds 70; for example, 5 becomes 75, which triggers DefendStart.
        m_CharacterStatus.AddLike(SystemManager.Instance.m_CharacterStatus.ID, 70);
        CheckMoodParticle();
    }

    public void ConfusionStartInvoke()
    {
        ConfusionStartInvoke(true);
    }
    /// <summary>
    /// Plays one of two confusion animations and one of four chat keys for 30 s. With isAION, a
    /// character in Attack or Chase is dropped to Idle with its attackers cleared.
    /// </summary>
    public void ConfusionStartInvoke(bool isAION)
    {
        Debug.Log(name+ " Confuse Start");
        isConfuse = true;
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        { 
            m_RigidbodyCC.TryStartGenericAnime("", "HakutyouAttack_loop", false, false);
        }
        if (rand == 1)
        {
            m_RigidbodyCC.TryStartGenericAnime("walk_poison", "walk_poison", false, false);
        }
        rand = UnityEngine.Random.Range(0, 4);
        if (rand == 0)
        { 
            m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("くぇぽあぴぷしゅじこ▽！？"), 30f);
        }
        if (rand == 1)
        {
            m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("×◎ぷげひこ！？"), 30f);
        }
        if (rand == 2)
        {
            m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("ぷぇひっ？！ぷあうぇぴっぴ！！"), 30f);
        }
        if (rand == 3)
        {
            m_chatEvent.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("ふじこっ！？"), 30f);
        }
        if (isAION)
        {
            if (isMoveMode == MoveMode.Attack || isMoveMode == MoveMode.Chase)
            {
                ChangeMoveMode(MoveMode.Idle);
                AttackerReset();
            }
        }
    }
    /// <summary>
    /// Schedules the confusion without the AI change after fl seconds.
    /// </summary>
    public void ConfusionStartInvoke(float fl)
    {
        Invoke("ConfusionStartInvokeFalse", fl);
    }
    public void ConfusionStartInvokeFalse()
    {
        ConfusionStartInvoke(false);
    }

    void itemsubResetAndVisible(int choice)
    {
        m_CharacterStatus.items[choice].transform.localPosition = new Vector3(0.047f, -0.073f, -0.0317f);
        m_CharacterStatus.items[choice].transform.localRotation = Quaternion.Euler(0f, 0f, -12.1f);
        m_CharacterStatus.items[choice].gameObject.SetActive(true);
    }

    public void VisibleMesh(bool bl)
    {
        if (Mesh != null)
        {
            Mesh.SetActive(bl);
        }
        if (Root != null)
        {
            Root.SetActive(bl);
        }
    }
    /// <summary>
    /// Clears day flags and attackers, restores the starting move mode, ends ducking and restarts
    /// the route.
    /// </summary>
    public void Reset()
    {
        isSleepDiss = false;
        AttackerReset();
        ChangeMoveMode(MoveModeOriginal);
        DuckingOFF();
        RunawayStartFlag=false;
        RunawayEndFlag=false;
        isDied=false;
        ResetPatrol();
    }
    /// <summary>
    /// Switches physics and animation with visibility. Hidden means kinematic, FreezeAll, no
    /// gravity and no collider. A dead character cannot be made visible. While seated, the
    /// controller is left alone, and a Freeze seat keeps its constraints. With FreezeAll and an
    /// active path, the agent moves the transform directly.
    /// </summary>
    public void CharaView(bool cVisible)
    {
        if (m_Health.CurrentHealth <= 0f)
        {
            if (cVisible)
            {
                return;
            }
        }
        m_Animator.enabled = cVisible;
        m_Rigidbody.isKinematic = !cVisible;
        if (!cVisible)
        {
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            if (m_Sit == null || !m_Sit.IsActive || !m_Sit.m_SitObject.Freeze)
            {
                m_Rigidbody.constraints = RigidbodyConstraints.None;
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            }
        }
        if (m_Sit == null || !m_Sit.IsActive)
        {
            m_RigidbodyCC.enabled = cVisible;
        }
            m_CapsuleCollider.enabled = cVisible;
        if (m_CapsuleCollider.enabled)
        {
            m_CapsuleCollider.isTrigger = false;
        }
        m_Rigidbody.useGravity = cVisible;
        if (m_naveMeshAgentBridge.enabled && !m_RigidbodyCC.enabled)
        {
            m_naveMeshAgentBridge.enabled = false;
            if (m_Agent.hasPath)
            {
                m_Agent.updatePosition = true;
            }
        }

        if (m_Rigidbody.constraints == RigidbodyConstraints.FreezeAll)
        {
            if (m_Agent.enabled && m_Agent.hasPath)
            {
                m_Agent.updatePosition = true;
                m_naveMeshAgentBridge.enabled = false;
                m_RigidbodyCC.enabled = false;
                m_Animator.enabled = false;
            }
        }
    }
    /// <summary>
    /// Runs only while DefendHuman is set. It holds during an attack cycle under 5 s, otherwise
    /// queues Defend toward DefendCharacter until returned. It follows the defended character into
    /// a vehicle seat within about 4.47 units, or into a seat or bed within 2 units, searching
    /// nearby ones only on frame slot 0. Once returned, it chases attackers beyond about 1.73 units
    /// and attacks closer ones.
    /// </summary>
    void Defend()
    {
        if (DefendHuman)
        {
            if (GotoLogON)
            {
                m_chatEvent.Chat("Defend 0 ", 20f);
            }
            if ((isMoveMode == MoveMode.Attack) && (waitcnt > 0f && AttackTime<5f))
            {

            }
            else if (!DefendReturned && isMoveMode != MoveMode.Defend && nextMoveMode != MoveMode.Defend && DefendCharacter != null)
            {
                nextMoveMode = MoveMode.Defend;
                Agent_Target = DefendCharacter.transform;
                NavMeshSwitch(true, true);
                if (GotoLogON)
                {
                    m_chatEvent.Chat("Defend 守りに行くよ ", 20f);
                }
            }
            else if (isDefendCharaDrive && DefendCharacter != null)
            {
                if (GotoLogON)
                {
                    m_chatEvent.Chat("Defend 1 ", 20f);
                }
                Opsive.ThirdPersonController.Integrations.EVP.DriveEdyVehicle m_DriveEdyVehicle = DefendCharacter.GetComponent<Opsive.ThirdPersonController.Integrations.EVP.DriveEdyVehicle>();
                if (m_DriveEdyVehicle.IsActive)
                {
                    if (GotoLogON)
                    {
                        m_chatEvent.Chat("Defend 車に乗るよ ", 20f);
                    }
                    if (m_DriveEdyVehicle.m_VehicleController.GetComponent<SitObject>().CanSit())
                    {
                        if (GotoLogON)
                        {
                            m_chatEvent.Chat("Defend 車に乗りに行くよ ", 20f);
                        }
                        Vector3 distanceV3_near = DefendCharacter.transform.position - transform.position;
                        if (distanceV3_near.sqrMagnitude < 20f)
                        {
                            if (GotoLogON)
                            {
                                m_chatEvent.Chat("Defend 車に乗れたよ ", 2f);
                            }
                            m_Sit.SetSitObject(m_DriveEdyVehicle.m_VehicleController.GetComponent<SitObject>());
                            m_Sit.StartAbility();
                            m_DriveEdyVehicle.m_VehicleController.GetComponent<CarAttack>().Passenger_ChatEvent = m_chatEvent;
                            isDefendCharaDrive = false;
                            NavMeshOFF();
                        }
                    }
                }
            }
            else if (isDefendCharaSit && DefendCharacter != null)
            {
                Opsive.ThirdPersonController.Abilities.Sit m_Sit_Defend = DefendCharacter.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>();
                if (m_Sit_Defend.IsActive && m_Sit!=null)
                {
                    if (m_Sit_Defend.m_SitObject.CanSit() && !m_Sit.IsActive)
                    {
                        if (GotoLogON)
                        {
                            m_chatEvent.Chat("Defend 座りに行くよ ", 20f);
                        }
                        Vector3 distanceV3_near = DefendCharacter.transform.position - transform.position;
                        if (distanceV3_near.sqrMagnitude < 4f)
                        {
                            if (GotoLogON)
                            {
                                m_chatEvent.Chat("Defend 座れたよ ", 20f);
                            }
                            m_Sit.SetSitObject(m_Sit_Defend.m_SitObject);
                            m_Sit.StartAbility();
                            NavMeshOFF();
                        }
                    }
                    else
                    {
                        if (GotoLogON)
                        {
                            m_chatEvent.Chat("Defend 近くに座りに行くよ ", 20f);
                        }
                        if (!m_Sit.IsActive)
                        {
                            Vector3 distanceV3_near = DefendCharacter.transform.position - transform.position;
                            if (distanceV3_near.sqrMagnitude < 4f)
                            {
                                if (GotoLogON)
                                {
                                    m_chatEvent.Chat("Defend 近づいたから座れる椅子探すよ ", 20f);
                                }
                                if (frameCnt==0)
                                {
                                    m_Sit.SetSitObject(SitSearchCol(DefendCharacter.transform));
                                    if (m_Sit.m_SitObject != null)
                                    {
                                        if (m_Sit.m_SitObject.CanSit())
                                        {
                                            if (GotoLogON)
                                            {
                                                m_chatEvent.Chat("Defend 座れたよ ", 20f);
                                            }
                                            m_Sit.StartAbility();
                                            NavMeshOFF();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (isDefendCharaSleep && DefendCharacter != null)
            {
                Opsive.ThirdPersonController.Abilities.Sleep m_Sleep_Defend =DefendCharacter.GetComponent<Opsive.ThirdPersonController.Abilities.Sleep>();
                if (GotoLogON)
                {
                    m_chatEvent.Chat("Defend0 寝たんだね。 ", 20f);
                }
                if (m_Sleep_Defend.IsActive && m_Sleep!=null)
                {
                    if (m_Sleep_Defend.m_SleepObject.CanSleep() && !m_Sleep.IsActive)
                    {
                        if (GotoLogON)
                        {
                            m_chatEvent.Chat("Defend 寝に行くよ ", 20f);
                        }
                        Vector3 distanceV3_near = DefendCharacter.transform.position - transform.position;
                        if (distanceV3_near.sqrMagnitude < 4f)
                        {
                            if (GotoLogON)
                            {
                                m_chatEvent.Chat("Defend 寝れたよ ", 20f);
                            }
                            m_Sleep.SetSleepObject(m_Sleep_Defend.m_SleepObject);
                            m_Sleep.StartAbility();
                            NavMeshOFF();
                        }
                    }
                    else
                    {
                        if (GotoLogON)
                        {
                            m_chatEvent.Chat("Defend 近くに寝に行くよ ", 20f);
                        }
                        if (!m_Sleep.IsActive)
                        {
                            Vector3 distanceV3_near = DefendCharacter.transform.position - transform.position;
                            if (distanceV3_near.sqrMagnitude < 4f)
                            {
                                if (GotoLogON)
                                {
                                    m_chatEvent.Chat("Defend 近づいたから座れる椅子探すよ ", 20f);
                                }
                                if (frameCnt == 0)
                                {
                                    m_Sleep.SetSleepObject(SleepSearchCol(DefendCharacter.transform));
                                    if (m_Sleep.m_SleepObject != null)
                                    {
                                        if (m_Sleep.m_SleepObject.CanSleep())
                                        {
                                            if (GotoLogON)
                                            {
                                                m_chatEvent.Chat("Defend 座れたよ ", 20f);
                                            }
                                            m_Sleep.StartAbility();
                                            NavMeshOFF();
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (DefendReturned && m_Health.CurrentHealth > 0f)
            {
                AttackerCheck();
                if (m_Attacker[0] != null)
                {
                    if (m_Attacker[0].GetComponent<Health>().CurrentHealth > 0f)
                    {
                        if (Vector3.SqrMagnitude (transform.position - m_Attacker [0].transform.position) > 3f) {
                            ChangeMoveMode (MoveMode.Chase);
                            Agent_Target = m_Attacker [0].transform;
                        } else {
                            ChangeMoveMode (MoveMode.Attack);
                            Agent_Target = m_Attacker [0].transform;

                        }
                    }
                }
            }
        }//DefendHuman
	}
    /// <summary>
    /// Makes this character defend gobj. Agent_Target is set before ChangeMoveMode(Defend), because
    /// that call reads it to fill DefendCharacter. The old role is saved, props are cleared and the
    /// character stands up; m_Sit must exist.
    /// </summary>
    public void DefendStart(GameObject gobj)
    {
        WillDestroyObjReset();
        PurposeModeOriginal = isPurposeMode;
        isPurposeMode = CharacterAI.PurposeMode.Defender;
        enabled = true;
        Agent_Target = gobj.transform;
        ChangeMoveMode(CharacterAI.MoveMode.Defend);
        DefendHuman = true;
        DefendCharacter = gobj;
        NavMeshFlag = true;
        if (m_Sit.IsActive)
        {
            m_Sit.StopAbility();
        }
    }

    /// <summary>
    /// Movement for Chase, Defend, Goto, Return and Runaway. A seated or sleeping defender stays
    /// put while the defended character is within about 7.07 units, or while any follow flag is
    /// set. With a ready agent state it forces an Attack every 2 s of Chase, steers directly
    /// through Goto when a line of sight exists, or re-paths the agent when the target moved. A
    /// stuck check every 2 s recovers.
    /// </summary>
    void AllMove()
    {
		if (isMoveMode == MoveMode.Defend || isPurposeMode == PurposeMode.Defender)
		{
                if (DefendHuman)
                {
                    if (m_Sit != null && m_Sit.IsActive || m_Sleep != null && m_Sleep.IsActive)
                    {
                        if (!isDefendCharaSleep && !isDefendCharaSit && !isDefendCharaDrive)
                        {
                            Vector3 distanceV3_near = transform.position - DefendCharacter.transform.position;
                            if (distanceV3_near.sqrMagnitude < 50f)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                        m_Sit.StopAbility();
                        if (m_Sleep != null)
                        {
                            m_Sleep.StopAbility();
                        }

                    }
                }
		}
        bool isGotoMoving = false;
        if ((Agent_Target != null && m_Agent.enabled) || (Agent_Target != null && !m_Agent.hasPath))
        {
            if (!m_Agent.pathPending)
            {
                if (isMoveMode == MoveMode.Chase)
                {
                    AttackOnMovingCnt += Time.deltaTime;
					if (AttackOnMovingCnt>2f) {
						AttackOnMovingCnt=0f;
						waitcnt=AttackWait+1f;
						Attack();
					}
                }
                
                if (!(m_Agent.enabled && m_Agent.hasPath && !m_Agent.pathPending)) 
                {
                    if (!Patrol)
                    {
                        // The linecast ignores Player, Enemy and DestroyObject layers, so
                        // returning false means a clear line. A clear line grants 10 Goto steps
                        // before it is tested again: 0 becomes 10, then 9 after the first step,
                        // and so on down to 0.
                        if ((GotoCnt >0 || Physics.Linecast(transform.position + Vector3.up, Agent_Target.transform.position + Vector3.up, ~LayerMask.GetMask("Player", "Enemy", "DestroyObject"))==false))
                        {
                            if(GotoCnt <= 0)
                            {
                                GotoCnt = 10;
                            }
                            GotoCnt--;
    							Goto();
                            isGotoMoving = true;
                        }
                    }
                }
                
                if (!isGotoMoving && (Agent_TargetPosOld != Agent_Target.position || m_Agent.path.corners.Length == 0))
                {
                    m_Agent.enabled = true;
                    if (m_Agent.pathStatus != UnityEngine.AI.NavMeshPathStatus.PathInvalid)
                    {
                        if (GotoLogON)
                        {
                            m_chatEvent.Chat("NavMeshで移動してるよ！"+ Agent_Target.name, 20f);
                        }
                        m_naveMeshAgentBridge.enabled = m_RigidbodyCC.enabled;
                            m_Agent.updatePosition = !m_RigidbodyCC.enabled;
                            m_Agent.enabled = true;
                            if (m_RigidbodyCC.enabled)
                            {
                                m_Agent.nextPosition = transform.position;
                                m_Agent.velocity = Vector3.zero;
                            }
                            // The destination is raised by 0.1 above the target position.
                            m_Agent.SetDestination(new Vector3(Agent_Target.position.x, Agent_Target.position.y + 0.1f, Agent_Target.position.z));
                            Agent_TargetPosOld = Agent_Target.position;
                    }
                }
            }
        }
        TimePositionSame += Time.deltaTime;
        if (TimePositionSame > 2f)
        {
            if (Mathf.Abs(PositionSame.x - transform.position.x) + Mathf.Abs(PositionSame.z - transform.position.z) > 1f)
            {
                PositionSame = transform.position;
                TimePositionSame = 0f;
            }
            else
            {
                TimePositionSame = 0f;
                // With no path, a stuck character hops toward the next waypoint by NavMesh;
                // fighters instead hand movement to the agent, attack when armed, or re-path
                // toward the defended character.
                if (!m_Agent.hasPath)
                {
                    if (isPatroled + 1 < PatrolPoint.GetLength(0))
                    {
                        StopMove();
                        isPatrolMode = PatrolMode.NavMesh;
                        Agent_Target = PatrolPoint[isPatroled + 1];
                        NavMeshStart(Agent_Target);
                    }

                }
                else if (isMoveMode == MoveMode.Attack || isMoveMode == MoveMode.Defend)
                {
                    if (!m_RigidbodyCC.enabled && m_Agent.hasPath && !m_Agent.updatePosition)
                    {
                        m_Agent.updatePosition = true;
                    }
                    AttackerCheck();
                    if (m_Attacker[0] != null && HasWeapon) {
                        ChangeMoveMode(MoveMode.Attack);
                    }
                    else if (!m_Agent.hasPath  && isMoveMode == MoveMode.Defend && DefendHuman && DefendCharacter != null && HasWeapon)
                    {
                        NavMeshStart(DefendCharacter.transform);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks for a free SitObject on the given layer within radius of trm, centred 1 unit up, with
    /// this character on Ignore Raycast during the query. It picks the candidate closest to the
    /// player by GetDistancePlayer, or returns null.
    /// </summary>
    public Opsive.ThirdPersonController.SitObject SitSearchCol(Transform trm, float radius = 3f, string LayerName = "Sit")
    {
        int Mask = LayerMask.GetMask(LayerName);
        if (Colbuffer == null)
        {
            Colbuffer = new Collider[MaxBuffer];
        }
        int MemoryLayer = gameObject.layer;
        gameObject.layer = 2;
        int hitCount = Physics.OverlapSphereNonAlloc(trm.transform.position + new Vector3(0, 1, 0), radius, this.Colbuffer, Mask);
        gameObject.layer = MemoryLayer;
        int nearestIndex=-1;
        float nearestDistance = 0f;
        for (int i = 0; i < hitCount; i++)
            {
                Opsive.ThirdPersonController.SitObject m_SitObjectCandidate = Colbuffer[i].GetComponent<Opsive.ThirdPersonController.SitObject>();
                if(m_SitObjectCandidate != null && m_SitObjectCandidate.CanSit())
                {
                    float candidateDistance = SystemManager.Instance.GetDistancePlayer(Colbuffer[i].transform.position);
                    if (nearestIndex < 0 || nearestDistance > candidateDistance)
                    {
                        nearestIndex = i;
                        nearestDistance = candidateDistance;
                    }
                }
            }
        if (nearestIndex >= 0)
        {
            return Colbuffer[nearestIndex].GetComponent<Opsive.ThirdPersonController.SitObject>();
        }
        Debug.Log("Sit 座れる椅子がなかった！" + this.name);
        return null;
    }
    /// <summary>
    /// Same search as SitSearchCol, for free SleepObject beds.
    /// </summary>
    public Opsive.ThirdPersonController.SleepObject SleepSearchCol(Transform trm, float radius = 3f, string LayerName = "Sleep")
    {
        int Mask = LayerMask.GetMask(LayerName);
        if (Colbuffer == null)
        {
            Colbuffer = new Collider[MaxBuffer];
        }
        int MemoryLayer = gameObject.layer;
        gameObject.layer = 2;
        int hitCount = Physics.OverlapSphereNonAlloc(trm.transform.position + new Vector3(0, 1, 0), radius, this.Colbuffer, Mask);
        gameObject.layer = MemoryLayer;
        int nearestIndex = -1;
        float nearestDistance = 0f;
        for (int i = 0; i < hitCount; i++)
        {
            Opsive.ThirdPersonController.SleepObject m_SleepObjectCandidate = Colbuffer[i].GetComponent<Opsive.ThirdPersonController.SleepObject>();
            if (m_SleepObjectCandidate != null && m_SleepObjectCandidate.CanSleep())
            {
                float candidateDistance = SystemManager.Instance.GetDistancePlayer(Colbuffer[i].transform.position);
                if (nearestIndex < 0 || nearestDistance > candidateDistance)
                {
                    nearestIndex = i;
                    nearestDistance = candidateDistance;
                }
            }
        }
        if (nearestIndex >= 0)
        {
            return Colbuffer[nearestIndex].GetComponent<Opsive.ThirdPersonController.SleepObject>();
        }
        Debug.Log("Sleep 座れるベッドがなかった！" + this.name);
        return null;
    }
    /// <summary>
    /// Returns the newest attacker, or null when the list is empty.
    /// </summary>
    public GameObject GetAttacker()
    {
        if(m_Attacker == null || m_Attacker.GetLength(0)==0)
        {
            return null;
        }
        return m_Attacker[0];
    }
    /// <summary>
    /// Puts a Danberu prop in each hand, optionally playing the animation; the props are tracked
    /// for WillDestroyObjReset.
    /// </summary>
    public void DanberuStart(bool AnimeON=true)
    {
        if (AnimeON)
        {
            m_RigidbodyCC.TryStartGenericAnime("", "danberu", true, false);
        }
        WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandLtrm, DeskObjManager.Type.Danberu, true, m_CharacterStatus.Sex));
        WillDestoryObj.Add(DeskObjManager.Instance.GetObj(m_CharacterStatus.HandRtrm, DeskObjManager.Type.Danberu, true, m_CharacterStatus.Sex));
    }
    public enum Place
    {
        None,
        Kyositu1_1,
        Kyositu1_2,
        Kyositu2_1,
        Kyositu2_2,
        Kyositu3_1,
        Kyositu3_2,
    }
    /// <summary>
    /// Tag categories produced by GetTagID; None covers every unlisted tag.
    /// </summary>
    private enum tagID
    {
        None,
        Player,
        Character1,
        Character2,
        Enemy,
        Point,
    }

}
