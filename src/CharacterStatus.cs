/*
 * Holds one character's body stats, behaviour state, mood, likability table and inventory, and
 * drives its facial blend shapes, look-at IK, kick colliders and the reactions fired by animation
 * events. Awake caches sibling components and calls GetShape, which finds the face and pupil
 * meshes by child names or humanoid bones, resolves blend-shape indices by name, wires the
 * LookAtIK chain and registers the death handler. Start then records the starting weight of each
 * found blend shape, so that SetShapeReset can restore it after a SetShape* expression schedules
 * that reset through Invoke. The stat changers queue the character with SaveGameManager and may
 * show a mark over the head, which HideParticle removes two seconds later.
 */
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;
using Opsive.ThirdPersonController.Shared.Utility;
using RootMotion.FinalIK;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

//キャラクタのステータス
//タグ付けはProjectSettings//InputにJoypad1、Joypad2、MouseのInputManagerをインスペクターで追加しないと機能しない
[DisallowMultipleComponent]
public partial class CharacterStatus : MonoBehaviour
{
    /// <summary>
    /// Carried over by DeepCopy along with the other saved values.
    /// </summary>
    public CameraMode m_CameraMode;                                         // カメラタイプ ※カメラは親に作る

    public enum CameraMode
    {
        Main, Zoom, Swim, Dive, Car, JetCoaster
    }

    /// <summary>
    /// A value of -1 means no identity: AddLike then skips queuing a save, and DeepCopy keeps this
    /// value when the source's ID is -1.
    /// </summary>
    public int ID = -1;
    public bool ActiveOnVisible = false;

    //人体情報
    public int Sex;  //0=男、1=女
    public int Age = 16;         //年齢
    public float Stature = 165.0f; //身長cm
    public string Name = "";
    public bool NameChange = false;
    public int HPMax = 100;   //HP
    public int HP = 100;   //HP
    public int Sield = 100;   //シールド
    public int SieldMax = 100;   //シールド
    public int MP = 100;   //MP
    public int MPMax = 100;   //MP
    public float ArmStrength = 1.0f;   //腕力
    public float LegStrength = 1.0f;   //脚力
    public float Intelligence = 1.0f;  //知性

    //行動情報
    public int State = 0; //0追従 1=動かず 2=攻撃 3=防御 4=戦闘不能 5=食事中  6=休息 
    public int AnimeState = 0;
    public int Goto = 0;//移動先 0は自宅 1は学校
    /// <summary>
    /// Kept within 0..100 by AddHungry; direct writes and DeepCopy are not clamped.
    /// </summary>
    public int Hungry = 50; //hungry
    public int Condition = 0; // 好調0、  1 
    public int Money = 500; //お金 初期500
    public string WantEat = "";
    public int WantGo = 0; //いきたい100＞ブチギレ100>怒
    public bool Revenge = false; //恨みを持つか？

    //感情
    public int isMood = 0; //-情緒 100 ハイテンション100 高30  中25 低

    //学生専用
    public enum Personality
    {
        Kurai, Otonasii, Futu, Akarui, Kappatu, Kougeki, Null
    }
    /// <summary>
    /// Copied by DeepCopy; not read by the logic in this class.
    /// </summary>
    public Personality isPersonality = Personality.Futu;
    public int ClassRoom = 0; //教室開始位置 0＝ 1＝ 5人目以降の通学はランダムでその他の教室
    public Opsive.ThirdPersonController.SitObject MySeat = null;
    public enum Club
    {
        None, Soccer, Valley, Tennis, BaseBall, Takkyu, Rikujo, Kendo, KickBoxing, Basket, Swim, Ride, Book, StudentCouncil
    }
    public Club JoinedClub = Club.None;

    //視線追従
    public bool LookAt = true;
    public bool LookAt_HeadRotate = true;
    public bool LookAt_EyeRotate = true;

    //顔
    public int FaceShape = 0; //0丸 1角 2逆三角 3細長
    [SerializeField]
    private SkinnedMeshRenderer m_SkinnedMeshRendererFace;
    [SerializeField]
    private Mesh m_MeshFace;
    [SerializeField]
    private SkinnedMeshRenderer m_SkinnedMeshRendererEyeBrow;
    [SerializeField]
    private Mesh m_MeshEyeBrow;
    [SerializeField]
    private SkinnedMeshRenderer m_SkinnedMeshRendererEyes;
    [SerializeField]
    private Mesh m_MeshEyes;
    public SkinnedMeshRenderer m_SkinnedMeshBody;
    public SkinnedMeshRenderer m_SkinnedMeshSkirt;
    public IsRendered m_IsRendered;

    /// <summary>
    /// Blend-shape indices found by GetShape, with -1 meaning the shape was not found; every setter
    /// checks for -1 before writing. The EyeSmall/EyeBig/EyeSlim/EyeFat indices refer to the pupil
    /// mesh, and the rest refer to the face mesh.
    /// </summary>
    [SerializeField]
    private int ShapeKey_EyeSmile = -1;
    [SerializeField]
    private int ShapeKey_EyeClose = -1;
    [SerializeField]
    private int ShapeKey_EyeBigOpen = -1;
    [SerializeField]
    private int ShapeKey_Eyeanger = -1;
    [SerializeField]
    private int ShapeKey_MouthSmile = -1;
    [SerializeField]
    private int ShapeKey_MouthOpen = -1;
    [SerializeField]
    private int ShapeKey_MouthClose = -1;
    [SerializeField]
    private int ShapeKey_MouthAfraid = -1;
    [SerializeField]
    private int ShapeKey_MouthGrin = -1;
    [SerializeField]
    private int ShapeKey_EyeBrowAnger = -1;
    [SerializeField]
    private int ShapeKey_EyeBrowDown = -1;
    [SerializeField]
    private int ShapeKey_EyeBrowAfraid = -1;
    [SerializeField]
    private int ShapeKey_EyeBrowAnger2 = -1;
    [SerializeField]
    private int ShapeKey_EyeBrowFat = -1;
    [SerializeField]
    private int ShapeKey_EyeSmall = -1;
    [SerializeField]
    private int ShapeKey_EyeBig = -1;
    [SerializeField]
    private int ShapeKey_EyeSlim = -1;
    [SerializeField]
    private int ShapeKey_EyeFat = -1;

    /// <summary>
    /// Baseline weights captured in Start. A value stays -1 when its key was not found or when
    /// Start ran without a face renderer. SetShapeReset writes these values back.
    /// </summary>
    private float ShapeWeight_EyeSmileBU = -1.0f;
    private float ShapeWeight_EyeCloseBU = -1.0f;
    private float ShapeWeight_EyeBigOpenBU = -1.0f;
    private float ShapeWeight_EyeangerBU = -1.0f;
    private float ShapeWeight_MouthSmileBU = -1.0f;
    private float ShapeWeight_MouthOpenBU = -1.0f;
    private float ShapeWeight_MouthCloseBU = -1.0f;
    private float ShapeWeight_MouthAfraidBU = -1.0f;
    private float ShapeWeight_MouthGrinBU = -1.0f;
    private float ShapeWeight_EyeBrowAngerBU = -1.0f;
    private float ShapeWeight_EyeBrowDownBU = -1.0f;
    private float ShapeWeight_EyeBrowAfraidBU = -1.0f;
    private float ShapeWeight_EyeBrowAnger2BU = -1.0f;
    private float ShapeWeight_EyeBrowFatBU = -1.0f;
    private float ShapeWeight_EyeSmallBU = -1.0f;
    private float ShapeWeight_EyeBigBU = -1.0f;
    private float ShapeWeight_EyeSlimBU = -1.0f;
    private float ShapeWeight_EyeFatBU = -1.0f;

    public Transform eyes;//注視点 目
    public Transform eyeR;
    private LookAtIK lookatIK;
    private Health m_Health;

    public Collider KickColliderL;
    public Collider KickColliderR;
    public bool isKickAttack = false;
    public bool isKickHit = false;
    public Collision KickCol = null;

    public MeleeWeapon m_MeleeWeapon = null;
    private CharacterAI m_CharacterAI;

    public float RagdollResetTime = 3.0f;
    public bool isDown = false;
    public bool isSwim = false;
    private NavMeshAgent m_NavMeshAgent = null;
    public bool AnimatorOFF_OnUnvisible = true;
    public bool AnimatorCull_OnUnvisible = true;

    public Transform HomePoint = null;

    /// <summary>
    /// AddItem stops adding at 10 entries; DeepCopy shares this list instance with the source.
    /// </summary>
    public List<ItemSub> items = new List<ItemSub>();
    public ItemSub GiveItem;  //渡すアイテム
    /// <summary>
    /// Counts head-butt and desk events in the wasabi sequence. From 0, the third head-butt brings
    /// it to 3 (&gt;2) and switches to TukueBanban; desk events then bring it to 4, 5 and 6, and at
    /// 6 (&gt;5) the sequence ends and the count resets to 0.
    /// </summary>
    private int Event_SusiyaZutuki = 0;
    public SusiEatTrigger.Type Event_EatType;
    private HumanBodyBones HeadBone = HumanBodyBones.Head;
    private HumanBodyBones RightHandBone = HumanBodyBones.RightHand;
    private HumanBodyBones LeftHandBone = HumanBodyBones.LeftHand;

    public Transform HandRtrm;
    public Transform HandLtrm;
    public Transform Headtrm;

    //親愛度
    [ListDrawerSettings(ShowIndexLabels = true)]
    public short[] Likability = new short[150];

    private RigidbodyCharacterController m_RigidbodyCC;
    private Rigidbody m_Rigidbody;
    private ChatEvent m_ChatEvent;

    public Animator m_Animator;
    /// <summary>
    /// Cleared together with Kutipaku by SetShapeReset.
    /// </summary>
    private bool KutiOpenFlag = false;
    private float Kutipaku = 0.0f;

    /// <summary>
    /// Animation event that finishes eating. It detaches and hides the object handed over by
    /// SetDeleteItem, then clears the reference, so a repeated call does nothing.
    /// </summary>
    public void EatEnd()
    {
        if (DeleteItem == null)
        {
            return;
        }
        DeleteItem.transform.SetParent(null);
        DeleteItem.SetActive(false);
        DeleteItem = null;
    }

    public void DrinkEnd()
    {
        if (DeleteItem == null)
        {
            return;
        }
        // The deleted object is expected to carry an ItemSub; medicine effects are chosen by
        // substring matches on its Name.
        ItemSub itemsub = DeleteItem.GetComponent<ItemSub>();
        if (itemsub.type == ItemSub.Type.Medicine)
        {
            bool isPlayerControl = false;
            // A character counts as player-controlled only when its AI marks it as the player
            // character and its ControlFreak2Input component is enabled.
            if (m_CharacterAI.isPlayerChara && this.GetComponent<ControlFreak2Input>().enabled)
            {
                isPlayerControl = true;
            }
            if (itemsub.Name.IndexOf("Confusion medicine") >= 0)
            {
                m_CharacterAI.ConfusionStartInvoke(0.5f);
            }
            if (itemsub.Name.IndexOf("Love Potion") >= 0)
            {
                // A player drinking the potion only speaks a line, while an AI character gets the
                // instant love-up; both smile for 20 seconds before SetShapeReset runs.
                if (isPlayerControl)
                {
                    m_ChatEvent.Chat(Localize.Instance.FindChat("I love myself!!"), 4.0f);
                }
                else
                {
                    m_CharacterAI.LoveUpInstantInvoke();
                }
                SetShapeSmile(20.0f);
            }
        }
        // Same cleanup as EatEnd, done for every item type after any medicine effect.
        DeleteItem.transform.SetParent(null);
        DeleteItem.SetActive(false);
        DeleteItem = null;
    }

    /// <summary>
    /// Animation event on the giver. It makes GiveChara play Get01 and moves GiveItem into that
    /// character's right hand.
    /// </summary>
    public void GiveEnd()
    {
        if (GiveChara != null)
        {
            Sit sit = GiveChara.GetComponent<Sit>();
            // A seated receiver gets an empty first animation name and plays Get01 only through
            // the second argument; a standing receiver gets Get01 in both.
            if (sit != null && sit.IsActive)
            {
                GiveChara.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime(string.Empty, "Get01", false, false);
            }
            else
            {
                GiveChara.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("Get01", "Get01", false, false);
            }
            if (GiveItem != null)
            {
                // The item's collider is turned off before it is parented, so it is held with no
                // collider.
                GiveItem.GetComponent<Collider>().enabled = false;
                GiveItem.transform.SetParent(GiveChara.GetComponent<CharacterStatus>().HandRtrm);
                // Fixed local offset and roll in the receiver's hand bone, measured in that bone's
                // space.
                GiveItem.transform.localPosition = new Vector3(0.047f, -0.073f, -0.0317f);
                GiveItem.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -12.1f);
                GiveItem.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Ends a kiss: raises mood by one, stops the generic animation and restores the rigidbody to
    /// its movable state.
    /// </summary>
    public void KissEnd()
    {
        AddMood(1);
        m_RigidbodyCC.TryStopGenericAnime();
        Sit sit = this.GetComponent<Sit>();
        // On a seat marked Freeze, the constraints stay as they are, and the body leaves kinematic
        // mode only when the seat's IsKinematicON is false.
        if (sit != null && sit.IsActive && sit.m_SitObject.Freeze)
        {
            if (!sit.m_SitObject.IsKinematicON)
            {
                m_Rigidbody.isKinematic = false;
            }
            return;
        }
        m_Rigidbody.isKinematic = false;
        // After both writes only rotation stays frozen, so position can move again.
        m_Rigidbody.constraints = RigidbodyConstraints.None;
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
    }

    /// <summary>
    /// Hides the held item but keeps the DeleteItem reference, so a later EatEnd or DrinkEnd still
    /// finds and clears it.
    /// </summary>
    public void DeleteEquipItem()
    {
        if (DeleteItem == null)
        {
            return;
        }
        DeleteItem.transform.SetParent(null);
        DeleteItem.SetActive(false);
    }

    public void SetDeleteItem(GameObject gobj)
    {
        DeleteItem = gobj;
    }

    /// <summary>
    /// Copies saved or template values from another status. With LoadON the IDs must already match,
    /// which stops a load from being applied to the wrong character.
    /// </summary>
    public void DeepCopy(CharacterStatus cst, bool FaceCopyON = true, bool LoadON = false)
    {
        // Nothing is copied when this instance's Sex is outside 0..100 or when a load targets a
        // different ID.
        if (Sex > 100 || Sex < 0 || (LoadON && ID != cst.ID))
        {
            return;
        }
        // A source without an ID (-1) leaves this ID unchanged.
        if (cst.ID != -1)
        {
            ID = cst.ID;
        }
        m_CameraMode = cst.m_CameraMode;
        ActiveOnVisible = cst.ActiveOnVisible;
        Sex = cst.Sex;
        Age = cst.Age;
        Stature = cst.Stature;
        Name = cst.Name;
        NameChange = cst.NameChange;
        HPMax = cst.HPMax;
        HP = cst.HP;
        Sield = cst.Sield;
        SieldMax = cst.SieldMax;
        MP = cst.MP;
        MPMax = cst.MPMax;
        ArmStrength = cst.ArmStrength;
        LegStrength = cst.LegStrength;
        Intelligence = cst.Intelligence;
        Position = cst.Position;
        Rotation = cst.Rotation;
        State = cst.State;
        AnimeState = cst.AnimeState;
        Goto = cst.Goto;
        Hungry = cst.Hungry;
        Condition = cst.Condition;
        Money = cst.Money;
        WantEat = cst.WantEat;
        WantGo = cst.WantGo;
        isMood = cst.isMood;
        isPersonality = cst.isPersonality;
        ClassRoom = cst.ClassRoom;
        MySeat = cst.MySeat;
        LookAt = cst.LookAt;
        LookAt_HeadRotate = cst.LookAt_HeadRotate;
        LookAt_EyeRotate = cst.LookAt_EyeRotate;
        // With FaceCopyON false, this object keeps its own face, eye, body and skirt renderers and
        // meshes, but still takes the source's blend-shape indices.
        if (FaceCopyON)
        {
            FaceShape = cst.FaceShape;
            m_SkinnedMeshRendererFace = cst.m_SkinnedMeshRendererFace;
            m_MeshFace = cst.m_MeshFace;
            m_SkinnedMeshRendererEyeBrow = cst.m_SkinnedMeshRendererEyeBrow;
            m_MeshEyeBrow = cst.m_MeshEyeBrow;
            m_SkinnedMeshRendererEyes = cst.m_SkinnedMeshRendererEyes;
            m_SkinnedMeshBody = cst.m_SkinnedMeshBody;
            m_SkinnedMeshSkirt = cst.m_SkinnedMeshSkirt;
            m_MeshEyes = cst.m_MeshEyes;
        }
        ShapeKey_EyeSmile = cst.ShapeKey_EyeSmile;
        ShapeKey_EyeClose = cst.ShapeKey_EyeClose;
        ShapeKey_EyeBigOpen = cst.ShapeKey_EyeBigOpen;
        ShapeKey_Eyeanger = cst.ShapeKey_Eyeanger;
        ShapeKey_MouthSmile = cst.ShapeKey_MouthSmile;
        ShapeKey_MouthOpen = cst.ShapeKey_MouthOpen;
        ShapeKey_MouthClose = cst.ShapeKey_MouthClose;
        ShapeKey_MouthAfraid = cst.ShapeKey_MouthAfraid;
        ShapeKey_MouthGrin = cst.ShapeKey_MouthGrin;
        ShapeKey_EyeBrowAnger = cst.ShapeKey_EyeBrowAnger;
        ShapeKey_EyeBrowDown = cst.ShapeKey_EyeBrowDown;
        ShapeKey_EyeBrowAfraid = cst.ShapeKey_EyeBrowAfraid;
        ShapeKey_EyeBrowAnger2 = cst.ShapeKey_EyeBrowAnger2;
        // Health and HomePoint are taken only when the source has them, so a null in the source
        // keeps this instance's reference.
        if (cst.m_Health != null)
        {
            m_Health = cst.m_Health;
        }
        RagdollResetTime = cst.RagdollResetTime;
        isDown = cst.isDown;
        isSwim = cst.isSwim;
        if (cst.HomePoint != null)
        {
            HomePoint = cst.HomePoint;
        }
        Revenge = cst.Revenge;
        // Clone gives this instance its own array, so later AddLike calls do not change the
        // source.
        Likability = (short[])cst.Likability.Clone();
        // A source array shorter than 150 is replaced by a new all-zero array of 150, which drops
        // the copied values.
        if (Likability.GetLength(0) < 150)
        {
            Likability = new short[150];
        }
        JoinedClub = cst.JoinedClub;
        Event_SusiyaZutuki = cst.Event_SusiyaZutuki;
        // Assigns the same list object, so items added to one instance appear in the other.
        items = cst.items;
    }

    /// <summary>
    /// Caches sibling components and discovers the face rig. Without a Rigidbody it returns at
    /// once, leaving every cached reference null and GetShape not run.
    /// </summary>
    void Awake()
    {
        if (this.GetComponent<Rigidbody>() == null)
        {
            return;
        }

        m_Rigidbody = this.GetComponent<Rigidbody>();
        m_Health = this.GetComponent<Health>();
        m_Animator = this.GetComponent<Animator>();
        m_ChatEvent = this.GetComponent<ChatEvent>();

        // Hand bones come from the humanoid Animator; on a non-humanoid rig they are null, and
        // GiveEnd on such a receiver would parent the item to nothing.
        HandRtrm = this.GetComponent<Animator>().GetBoneTransform(RightHandBone);
        HandLtrm = this.GetComponent<Animator>().GetBoneTransform(LeftHandBone);

        m_NavMeshAgent = this.GetComponent<NavMeshAgent>();

        if (gameObject.HasComponent<CharacterAI>())
        {
            m_CharacterAI = this.GetComponent<CharacterAI>();

        }
        m_RigidbodyCC = this.GetComponent<RigidbodyCharacterController>();
        // GetShape runs after the Animator is cached, because its look-at setup uses the head and
        // eye bones.
        GetShape();

        // Makes sure any character ID below 150 can index Likability in AddLike.
        if (Likability.GetLength(0) < 150)
        {
            Likability = new short[150];
        }
    }

    /// <summary>
    /// Finds face and pupil renderers, resolves blend-shape indices, sets up LookAtIK and registers
    /// the death event. The face is searched in this order: Mesh/face, Mesh/kao, then a "face"
    /// child of the humanoid head bone.
    /// </summary>
    public void GetShape()//ID変更後にも入れる
    {

        bool isMesh = false;
        bool isFace = false;
        bool iskao = false;
        bool iswhite = false;

        Transform tf = this.transform.Find("Mesh");
        if (tf != null)
        {
            isMesh = true;
            if (tf.Find("face") != null)
            {
                isFace = true;
            }
            if (tf.Find("kao") != null)
            {
                iskao = true;
            }

        }
        else
        {       //恐竜ロボットには無い 顔も目もある
            iswhite = true;
        }

        GameObject objface = null;
        // Also serves as the fallback effect point for head-butt and desk sparks when eyes is
        // null.
        Headtrm = this.GetComponent<Animator>().GetBoneTransform(HeadBone);

        if (isFace)
        {               //メッシュ面＋顔
            objface = tf.Find("face").gameObject;
        }
        else if (iskao)
        {
            objface = tf.Find("kao").gameObject;
        }
        else if (this.GetComponent<Animator>().GetBoneTransform(HeadBone) != null)
        {

            Transform tffa = Headtrm.Find("face");
            if (tffa != null)
            {
                objface = tffa.gameObject;
            }
        }



        //objface があれば顔、目をそこからとる
        if (objface != null)
        {

            // The face object's local position is stored in HeadPos whenever a face is found.
            HeadPos = objface.transform.localPosition;
            m_SkinnedMeshRendererFace = objface.GetComponent<SkinnedMeshRenderer>();

            if (m_SkinnedMeshRendererFace != null)
            {
                m_MeshFace = m_SkinnedMeshRendererFace.sharedMesh;
                if (m_MeshFace != null)
                {
                    // The face indices are cleared before the scan, so a key whose name is missing
                    // ends as -1 instead of keeping an old index.
                    ShapeKey_EyeSmile = -1;
                    ShapeKey_EyeClose = -1;
                    ShapeKey_EyeBigOpen = -1;
                    ShapeKey_Eyeanger = -1;
                    ShapeKey_MouthSmile = -1;
                    ShapeKey_MouthOpen = -1;
                    ShapeKey_MouthSmile = -1;
                    ShapeKey_MouthClose = -1;
                    ShapeKey_MouthAfraid = -1;
                    ShapeKey_MouthGrin = -1;
                    ShapeKey_EyeBrowAnger = -1;
                    ShapeKey_EyeBrowDown = -1;
                    ShapeKey_EyeBrowAfraid = -1;
                    ShapeKey_EyeBrowAnger2 = -1;

                    // Each name match overwrites the index, so when a mesh has two shapes with the
                    // same name the higher index wins. EyeSmile also accepts "smile eyes", and
                    // EyeBigOpen also accepts "EyeOpen".
                    for (int i = 0; i < m_MeshFace.blendShapeCount; i++)
                    {
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeSmile" || m_MeshFace.GetBlendShapeName(i) == "smile eyes")
                        {
                            ShapeKey_EyeSmile = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeClose")
                        {
                            ShapeKey_EyeClose = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeBigOpen" || m_MeshFace.GetBlendShapeName(i) == "EyeOpen")
                        {
                            ShapeKey_EyeBigOpen = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "Eyeanger")
                        {
                            ShapeKey_Eyeanger = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "MouthSmile")
                        {
                            ShapeKey_MouthSmile = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "MouthOpen")
                        {
                            ShapeKey_MouthOpen = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "MouthSmile")
                        {
                            ShapeKey_MouthSmile = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "MouthClose")
                        {
                            ShapeKey_MouthClose = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "MouthAfraid")
                        {
                            ShapeKey_MouthAfraid = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "MouthGrin")
                        {
                            ShapeKey_MouthGrin = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeBrowAnger")
                        {
                            ShapeKey_EyeBrowAnger = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeBrowDown")
                        {
                            ShapeKey_EyeBrowDown = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeBrowAfraid")
                        {
                            ShapeKey_EyeBrowAfraid = i;
                        }
                        if (m_MeshFace.GetBlendShapeName(i) == "EyeBrowAnger2")
                        {
                            ShapeKey_EyeBrowAnger2 = i;
                        }
                    }
                }
            }
        }

        // The pupil renderer is searched in this order: Mesh/pupil, face/pupil, then the head
        // bone's eyes/pupil. The last two are tried only when a face object was found.
        if (isMesh)
        {



            //メッシュ白目
            if (tf.Find("pupil") != null)
            {
                m_SkinnedMeshRendererEyes = tf.Find("pupil").gameObject.GetComponent<SkinnedMeshRenderer>();

            }
        }
        if (!m_SkinnedMeshRendererEyes)
        {
            //これでも無ければ 顔の下のminitsuki
            if (objface != null)
            {
                if (objface.transform.Find("pupil") != null)
                {
                    m_SkinnedMeshRendererEyes = objface.transform.Find("pupil").gameObject.GetComponent<SkinnedMeshRenderer>();
                }
            }
        }
        if (!m_SkinnedMeshRendererEyes)
        {
            if (objface != null)
            {
                if (this.GetComponent<Animator>().GetBoneTransform(HeadBone) != null)
                {

                    Transform tfeye = this.GetComponent<Animator>().GetBoneTransform(HeadBone).Find("eyes");
                    if (tfeye != null)
                    {
                        tfeye = tfeye.Find("pupil");
                        if (tfeye != null)
                        {
                            m_SkinnedMeshRendererEyes = tfeye.gameObject.GetComponent<SkinnedMeshRenderer>();

                        }
                    }
                }
            }
        }

        // The eye indices are written only on a name match, so an index set earlier, for example
        // in the inspector, stays when this mesh lacks that name.
        if (m_SkinnedMeshRendererEyes != null)
        {

            m_MeshEyes = m_SkinnedMeshRendererEyes.sharedMesh;


            for (int i = 0; i < m_MeshEyes.blendShapeCount; i++)
            {
                if (m_MeshEyes.GetBlendShapeName(i) == "EyeSmall")
                {
                    ShapeKey_EyeSmall = i;
                }
                if (m_MeshEyes.GetBlendShapeName(i) == "EyeBig")
                {
                    ShapeKey_EyeBig = i;
                }
                if (m_MeshEyes.GetBlendShapeName(i) == "EyeSlim")
                {
                    ShapeKey_EyeSlim = i;
                }
                if (m_MeshEyes.GetBlendShapeName(i) == "EyeFat")
                {
                    ShapeKey_EyeFat = i;
                }
            }

        }


        //meleeweapon コルチャン用

        m_MeleeWeapon = this.GetComponentInChildren<MeleeWeapon>();


        // Fallback eye bones, used when the fixed bone path below is missing.
        HumanBodyBones LookAt_eyes = HumanBodyBones.LeftEye;
        HumanBodyBones LookAt_eyer = HumanBodyBones.RightEye;

        //視線
        if (gameObject.HasComponent<LookAtIK>())
        {
            if (eyes == null)
            {
                //左目
                if (isMesh)
                {
                    if (this.transform.Find("root") != null)
                    {
                        // Once "root" exists, every segment of this bone path has to exist,
                        // because each Find is chained straight onto the previous one.
                        eyes = this.transform.Find("root").Find("center").Find("groove").Find("upper body").Find("upper body2").Find("neck").Find("head").Find("eyes");
                    }
                }
                if (eyes == null)
                {
                    eyes = this.GetComponent<Animator>().GetBoneTransform(LookAt_eyes);
                }
            }
            if (eyeR == null)
            {
                //右目
                if (isMesh)
                {
                    if (this.transform.Find("root") != null)
                    {
                        eyeR = this.transform.Find("root").Find("center").Find("groove").Find("upper body").Find("upper body2").Find("neck").Find("head").Find("eye_R_");
                    }
                }
                if (eyeR == null)
                {
                    eyeR = this.GetComponent<Animator>().GetBoneTransform(LookAt_eyer);
                }
            }

            // lookatIK is assigned before the weight setters below, because those setters do not
            // check for null.
            lookatIK = this.GetComponent<LookAtIK>();
            if (eyes != null)
            {
                // The chain has no spine, uses the head bone as the head and the two eye
                // transforms as eyes, with this transform as root.
                lookatIK.solver.SetChain(null, this.gameObject.GetComponent<Animator>().GetBoneTransform(HeadBone), new Transform[] { eyes, eyeR }, transform);
            }
            //注視は顔のボーン、 eyeは目のボーン
            SetLookAtHeadWeight(0.5f);
            // The final weights are head 0.7 or 0.5 and eyes 0.05 or 0, depending on
            // LookAt_HeadRotate and LookAt_EyeRotate.
            SetLookAtEyesWeight(0.0f);
            if (LookAt_HeadRotate)
            {
                SetLookAtHeadWeight(0.7f);
            }
            if (LookAt_EyeRotate)
            {
                SetLookAtEyesWeight(0.05f);
            }
        }

        //死亡イベント
        if (HPMax > 0)
        {
            // Only characters with HPMax above 0 listen for death; OnDestroy unregisters in every
            // case.
            Opsive.ThirdPersonController.EventHandler.RegisterEvent<Vector3, Vector3, GameObject>(gameObject, "OnDeathDetails", HandleDeathNotification);
        }
    }
    /// <summary>
    /// Sets the starting look-at target and captures the baseline blend-shape weights that
    /// SetShapeReset restores later.
    /// </summary>
    void Start()
    {
        // Any object whose name contains "Child" gets SetMuteki(true).
        if (this.name.IndexOf("Child") >= 0)
        {
            SetMuteki(true);
        }


        //視線追従先
        if (this.tag != "Player")
        {
            //視線追従 初期はプレイヤーに向く
            SetLookAtTarget(SystemManager.Instance.m_Character.GetComponent<Animator>().GetBoneTransform(HeadBone));
        }
        else
        {
            if (m_CharacterAI)
            {
                if (m_CharacterAI.DefendCharacter != null)
                {
                    SetLookAtTarget(m_CharacterAI.DefendCharacter.GetComponent<Animator>().GetBoneTransform(HeadBone));
                }
            }
        }

        if (m_IsRendered == null)
        {
            m_IsRendered = this.GetComponentInChildren<IsRendered>();
        }

        if (m_MeleeWeapon == null)
        {
            m_MeleeWeapon = this.GetComponentInChildren<MeleeWeapon>();
        }

        // Baselines are captured only when a face renderer was found, and that includes the four
        // pupil keys read from the eye renderer.
        if (m_SkinnedMeshRendererFace != null)
        {


            if (ShapeKey_EyeSmile != -1)
            {
                ShapeWeight_EyeSmileBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeSmile);
            }
            if (ShapeKey_EyeClose != -1)
            {
                ShapeWeight_EyeCloseBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeClose);
            }
            if (ShapeKey_EyeBigOpen != -1)
            {
                ShapeWeight_EyeBigOpenBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeBigOpen);
            }
            if (ShapeKey_Eyeanger != -1)
            {
                ShapeWeight_EyeangerBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_Eyeanger);
            }
            if (ShapeKey_MouthSmile != -1)
            {
                ShapeWeight_MouthSmileBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_MouthSmile);
            }
            if (ShapeKey_MouthOpen != -1)
            {
                ShapeWeight_MouthOpenBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_MouthOpen);
            }
            if (ShapeKey_MouthClose != -1)
            {
                ShapeWeight_MouthCloseBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_MouthClose);
            }
            if (ShapeKey_MouthAfraid != -1)
            {
                ShapeWeight_MouthAfraidBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_MouthAfraid);
            }
            if (ShapeKey_MouthGrin != -1)
            {
                ShapeWeight_MouthGrinBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_MouthGrin);
            }
            if (ShapeKey_EyeBrowAnger != -1)
            {
                ShapeWeight_EyeBrowAngerBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeBrowAnger);
            }
            if (ShapeKey_EyeBrowDown != -1)
            {
                ShapeWeight_EyeBrowDownBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeBrowDown);
            }
            if (ShapeKey_EyeBrowAfraid != -1)
            {
                ShapeWeight_EyeBrowAfraidBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeBrowAfraid);
            }
            if (ShapeKey_EyeBrowAnger2 != -1)
            {
                ShapeWeight_EyeBrowAnger2BU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeBrowAnger2);
            }
            if (ShapeKey_EyeBrowFat != -1)
            {
                ShapeWeight_EyeBrowFatBU = m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeBrowFat);
            }

            // These keys index the pupil mesh, so their weights are read from
            // m_SkinnedMeshRendererEyes and not from the face renderer.
            if (ShapeKey_EyeSmall != -1)
            {
                ShapeWeight_EyeSmallBU = m_SkinnedMeshRendererEyes.GetBlendShapeWeight(ShapeKey_EyeSmall);
            }
            if (ShapeKey_EyeBig != -1)
            {
                ShapeWeight_EyeBigBU = m_SkinnedMeshRendererEyes.GetBlendShapeWeight(ShapeKey_EyeBig);
            }
            if (ShapeKey_EyeSlim != -1)
            {
                ShapeWeight_EyeSlimBU = m_SkinnedMeshRendererEyes.GetBlendShapeWeight(ShapeKey_EyeSlim);
            }
            if (ShapeKey_EyeFat != -1)
            {
                ShapeWeight_EyeFatBU = m_SkinnedMeshRendererEyes.GetBlendShapeWeight(ShapeKey_EyeFat);
            }

        }
    }

    /// <summary>
    /// Writes the flag straight to the Health component on this object.
    /// </summary>
    public void SetMuteki(bool bl)
    {
        this.GetComponent<Health>().Muteki = bl;
    }

    /// <summary>
    /// Animation event that opens the kick window: the flag is raised and both kick colliders are
    /// turned on, where they are assigned.
    /// </summary>
    public void OnKickAttackStart()
    {
        isKickAttack = true;
        if (KickColliderL != null)
        {
            KickColliderL.enabled = true;
        }
        if (KickColliderR != null)
        {
            KickColliderR.enabled = true;
        }
        return;
    }

    /// <summary>
    /// Closes the kick window and clears isKickHit, so a hit from this kick cannot carry over into
    /// the next one.
    /// </summary>
    public void OnKickAttackEnd()
    {
        isKickAttack = false;
        isKickHit = false;
        if (KickColliderL != null)
        {
            KickColliderL.enabled = false;
        }
        if (KickColliderR != null)
        {
            KickColliderR.enabled = false;
        }
        return;
    }
    // 死亡したとき呼ばれる
    private void HandleDeathNotification(Vector3 force, Vector3 position, GameObject attacker)
    {
        if (attacker != null)
        {
            print(attacker.name + " killed " + gameObject.name);
        }
        else
        {
            print(gameObject.name + "has kicked the bucket.");
        }
        if (m_CharacterAI != null)
        {

            // The NavMeshAgent is disabled only inside this branch, so a character without
            // CharacterAI keeps its agent enabled.
            m_CharacterAI.enabled = false;

            if (m_NavMeshAgent != null)
            {
                this.GetComponent<NavMeshAgent>().enabled = false;
            }
        }

        if (gameObject.HasComponent<BoneScriptAnimation>())
        {
            this.GetComponent<BoneScriptAnimation>().enabled = false;
        }

        if (gameObject.HasComponent<LookAtIK>())
        {
            this.GetComponent<LookAtIK>().enabled = false;
        }


        isKickAttack = false;
    }

    /// <summary>
    /// Unregisters the handler added in GetShape; removing a handler that was never registered is
    /// allowed by the EventHandler call pattern used here.
    /// </summary>
    void OnDestroy()
    {
        Opsive.ThirdPersonController.EventHandler.UnregisterEvent<Vector3, Vector3, GameObject>(gameObject, "OnDeathDetails", HandleDeathNotification);
    }

    /// <summary>
    /// Animation event when a bite is taken, dispatched on Event_EatType. A fish bone starts Agony,
    /// which ends in OnAnimeAgonyEnd, and the wasabi types start Fist.HeadButt, which drives the
    /// head-butt and desk events.
    /// </summary>
    public void OnAnimeEat()
    {

        if (Event_EatType == SusiEatTrigger.Type.SakanaHone)
        {
            m_RigidbodyCC.TryStartGenericAnime(string.Empty, "Agony", false, false);

        }
        else if (Event_EatType == SusiEatTrigger.Type.WasabiGunkan || Event_EatType == SusiEatTrigger.Type.WasabiYamamori)
        {
            m_RigidbodyCC.TryStartGenericAnime(string.Empty, "Fist.HeadButt", false, false);
        }
        else
        {
            // For any other type both generic abilities stop. Toro heals 100 and adds 10 mood, Jou
            // heals 80 and adds 6, Nami heals 60 and adds 3, and any other type only speaks the
            // line.
            GetComponent<GenericAnime>().StopAbility();
            GetComponent<GenericAction>().StopAbility();

            if (Event_EatType == SusiEatTrigger.Type.Toro)
            {
                m_Health.Heal(100.0f);
                AddMood(10);
            }
            if (Event_EatType == SusiEatTrigger.Type.Jou)
            {
                m_Health.Heal(80.0f);
                AddMood(6);
            }
            if (Event_EatType == SusiEatTrigger.Type.Nami)
            {
                m_Health.Heal(60.0f);
                AddMood(3);
            }

            m_ChatEvent.Chat(Localize.Instance.FindChat("Delicious!"), 4.0f);


            return;
        }


    }

    /// <summary>
    /// Head-butt hit event. It plays a hit sound, spawns a spark at the eyes (or the head bone when
    /// eyes is null), and after the third call switches to TukueBanban.
    /// </summary>
    public void OnAnimeAttackEffect_HeadButt()
    {

        SoundManager.Instance.PlaySe("hit1");//オーデイ
        GameObject tuki = SystemManager.Instance.Particle_AttackSpark1;
        Transform trm;
        if (eyes != null)
        {
            trm = eyes;
        }
        else { trm = Headtrm; };

        if (tuki != null)
        {
            // Needs a head transform: with both eyes and Headtrm null, trm.position would throw.
            ObjectPool.Instantiate(tuki, trm.position, tuki.transform.rotation * Quaternion.LookRotation(new Vector3(0, 0, 0)));
        }

        // The counter carries on into TukueBanban, which goes on counting from 3.
        Event_SusiyaZutuki++;
        if (Event_SusiyaZutuki > 2)
        {
            GetComponent<GenericAnime>().StopAbility();
            GetComponent<GenericAction>().StopAbility();

            m_RigidbodyCC.TryStartGenericAnime(string.Empty, "TukueBanban", false, false);
        }
    }
    /// <summary>
    /// Desk-hit event. Each call adds a spark and a count, and when the count passes 5 it applies
    /// the wasabi result, speaks, stops GenericAnime and resets the counter.
    /// </summary>
    public void OnAnimeAttackEffect_TukueBanban()
    {

        SoundManager.Instance.PlaySe("hit1");//オーデイ
        Transform trm;
        if (eyes != null)
        {
            trm = eyes;
        }
        else { trm = Headtrm; };

        GameObject tuki = SystemManager.Instance.Particle_AttackSpark1;
        if (tuki != null)
        {
            ObjectPool.Instantiate(tuki, trm.position, tuki.transform.rotation * Quaternion.LookRotation(new Vector3(0, 0, 0)));
        }

        Event_SusiyaZutuki++;
        if (Event_SusiyaZutuki > 5)
        {

            // WasabiYamamori gives 10 HP and -3 mood, and WasabiGunkan gives 7 HP and -2; other
            // types get only the line.
            if (Event_EatType == SusiEatTrigger.Type.WasabiYamamori)
            {
                m_Health.Heal(10.0f);
                AddMood(-3);


            }
            if (Event_EatType == SusiEatTrigger.Type.WasabiGunkan)
            {
                m_Health.Heal(7.0f);
                AddMood(-2);

            }
            m_ChatEvent.Chat(Localize.Instance.FindChat("Wow!"), 4.0f);

            GetComponent<GenericAnime>().StopAbility();

            Event_SusiyaZutuki = 0;
        }
    }

    /// <summary>
    /// End event of the fish-bone Agony animation: heals 10, lowers mood by 4, speaks, stops both
    /// abilities and resets the counter for the next meal.
    /// </summary>
    public void OnAnimeAgonyEnd()
    {

        m_Health.Heal(10.0f);
        AddMood(-4);
        m_ChatEvent.Chat(Localize.Instance.FindChat("Whew!"), 4.0f);
        GetComponent<GenericAnime>().StopAbility();
        GetComponent<GenericAction>().StopAbility();
        Event_SusiyaZutuki = 0;
    }

    public void OnGenericAnimeEnd()
    {
        GetComponent<GenericAnime>().StopAbility();

    }

    public void OnGenericActionEnd()
    {
        GetComponent<GenericAction>().StopAbility();
    }

    /// <summary>
    /// Brings a ragdolled character back to animation only while it still has health; at zero
    /// health nothing happens.
    /// </summary>
    public void RagdollReset()//これはdieの中に入っていて使わない
    {
        if (m_Health.CurrentHealth > 0)
        {
            Die die = GetComponent<Die>();
            GetComponent<Animator>().enabled = true;   //無いとanimatorを起動しない場合があり、直立になる
            // The Animator is enabled before the ragdoll is turned off, matching the inline note
            // about the standing pose.
            die.EnableRagdoll(false);
            if (gameObject == SystemManager.Instance.m_Character)
            {
                SystemManager.Instance.SkinnedMeshRendererVisible(false);//プレイヤーの時はスキニング消す
            }


        }   //常にHPがあったらリセットする。HPが無いときはボスなので何か色を変える
    }

    /// <summary>
    /// Sends the stored kick collision to the melee weapon only while a kick window is open, a hit
    /// has been flagged and a weapon exists.
    /// </summary>
    public void Kick()
    {
        if (isKickHit && m_MeleeWeapon != null && isKickAttack)
        {
            m_MeleeWeapon.HitboxCollision(KickCol);
        }

    }
    //視線追従の注視度　目だけ1、ほかは0.5ぐらいで50だと中途半端に目に中心が無く角度が浅い感じ
    public void SetLookAtHeadWeight(float w)
    {
        // Needs lookatIK to be set, which happens only when GetShape found a LookAtIK.
        lookatIK.solver.headWeight = w;
    }
    public void SetLookAtEyesWeight(float w)
    {
        lookatIK.solver.eyesWeight = w;
    }
    public void SetLookAtTarget(Transform tfm)
    {
        if (lookatIK != null)
        {
            lookatIK.solver.target = tfm;
        }
    }

    //目閉じスマイル攻撃怒 主に顔だけ変更
    public void SetShapeReset()
    {
        Debug.Log("SetShapeReset()" + this.name);

        // A face with no mesh or no blend shapes is left as it is, and the mouth-flap state is not
        // cleared either.
        if (m_MeshFace == null)
        {
            return;
        }
        if (m_MeshFace.blendShapeCount == 0)
        {
            return;
        }
        if (ShapeKey_MouthClose != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthClose, 100.0f);
        }
        if (m_SkinnedMeshRendererEyes != null)
        {
            m_SkinnedMeshRendererEyes.enabled = true;
            m_SkinnedMeshRendererEyes.SetBlendShapeWeight(0, 0.0f);
        }


        // Smile and anger are zeroed first and then set to their baselines, so the final weight is
        // the baseline.
        if (ShapeKey_EyeSmile != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeSmile, 0.0f);
        }
        if (ShapeKey_MouthSmile != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthSmile, 0.0f);
        }
        if (ShapeKey_EyeBrowAnger != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeBrowAnger, 0.0f);
        }
        if (ShapeKey_EyeClose != -1 && m_SkinnedMeshRendererFace != null)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeClose, ShapeWeight_EyeCloseBU);
        }
        if (ShapeKey_EyeBrowAnger != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeBrowAnger, ShapeWeight_EyeBrowAngerBU);
        }
        if (ShapeKey_EyeSmile != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeSmile, ShapeWeight_EyeSmileBU);
        }
        if (ShapeKey_MouthSmile != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthSmile, ShapeWeight_MouthSmileBU);
        }
        if (ShapeKey_EyeSmall != -1)
        {
            m_SkinnedMeshRendererEyes.SetBlendShapeWeight(ShapeKey_EyeSmall, ShapeWeight_EyeSmallBU);
        }
        KutiOpenFlag = false;
        Kutipaku = 0.0f;
    }
    /// <summary>
    /// Smiles with the eyes and mouth and, when ResetTime is positive, schedules SetShapeReset
    /// after that many seconds.
    /// </summary>
    public void SetShapeSmile(float ResetTime = 0.0f)
    {
        Debug.Log("SetShapeSmile()  ShapeKey_EyeSmile=" + ShapeKey_EyeSmile + " ShapeKey_MouthSmile= " + ShapeKey_MouthSmile + " name=" + this.name);
        if (m_SkinnedMeshRendererFace == null)
        {
            return;
        }

        if (ShapeKey_EyeSmile != -1)
        {
            // The eye smile fills whatever the eye close leaves: with EyeClose at 30 the smile
            // becomes 70, so the two together reach 100.
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeSmile, 100.0f - (ShapeKey_EyeClose != -1 ? m_SkinnedMeshRendererFace.GetBlendShapeWeight(ShapeKey_EyeClose) : 0.0f));
        }
        if (ShapeKey_MouthSmile != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthSmile, 100.0f);
        }

        if (ResetTime > 0.0f)
        {
            // Each call with a time queues its own reset, so overlapping calls each trigger a
            // separate SetShapeReset.
            Invoke("SetShapeReset", ResetTime);
            ResetTime = 0.0f;
        }
    }


    /// <summary>
    /// Same pattern as SetShapeSmile, but it touches only the mouth smile.
    /// </summary>
    public void SetShapeMouthSmile(float ResetTime = 0.0f)
    {
        Debug.Log("SetShapeMouthSmile()   ShapeKey_MouthSmile= " + ShapeKey_MouthSmile + " name=" + this.name);
        if (m_SkinnedMeshRendererFace == null)
        {
            return;
        }

        if (ShapeKey_MouthSmile != -1)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthSmile, 100.0f);
        }

        if (ResetTime > 0.0f)
        {
            Invoke("SetShapeReset", ResetTime);
            ResetTime = 0.0f;
        }
    }


    /// <summary>
    /// Sets the anger brow to full and can schedule a reset like the other expression setters.
    /// </summary>
    public void SetShapeAnger(float ResetTime = 0.0f)
    {
        Debug.Log("SetShapeAnger()  ShapeKey_EyeBrowAnger=" + ShapeKey_EyeBrowAnger + " name=" + this.name);

        if (ShapeKey_EyeBrowAnger != -1 && m_SkinnedMeshRendererFace != null)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeBrowAnger, 100.0f);
        }

        if (ResetTime > 0.0f)
        {
            Invoke("SetShapeReset", ResetTime);
            ResetTime = 0.0f;
        }
    }


    /// <summary>
    /// Acts on the pupil mesh, so it needs both the eye renderer and the EyeSmall index.
    /// </summary>
    public void SetShapeEyeSmall(float ResetTime = 0.0f)
    {
        Debug.Log("SetShapeEyeSmall()  ShapeKey_EyeSmall=" + ShapeKey_EyeSmall + " name=" + this.name);

        if (m_SkinnedMeshRendererEyes != null && ShapeKey_EyeSmall != -1)
        {
            m_SkinnedMeshRendererEyes.SetBlendShapeWeight(ShapeKey_EyeSmall, 100.0f);
        }

        if (ResetTime > 0.0f)
        {
            Invoke("SetShapeReset", ResetTime);
            ResetTime = 0.0f;
        }
    }

    /// <summary>
    /// Hides the pupils by disabling their renderer; SetShapeReset turns it back on.
    /// </summary>
    public void SetShapeEyeWhite()
    {

        if (m_SkinnedMeshRendererEyes != null)
        {
            m_SkinnedMeshRendererEyes.enabled = false;
        }

    }


    /// <summary>
    /// Closes the eyes fully with no timed reset; the closed weight also lowers the eye smile set
    /// by a later SetShapeSmile.
    /// </summary>
    public void SetShapeEyeClose()
    {

        if (ShapeKey_EyeClose != -1 && m_SkinnedMeshRendererFace != null)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_EyeClose, 100.0f);
        }

    }

    /// <summary>
    /// Swaps the mouth from closed to open; SetShapeReset sets the close shape back to 100.
    /// </summary>
    public void SetShapeMouthOpen(float ResetTime = 0.0f)
    {

        if (ShapeKey_MouthClose != -1 && m_SkinnedMeshRendererFace != null)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthClose, 0.0f);
        }
        if (ShapeKey_MouthOpen != -1 && m_SkinnedMeshRendererFace != null)
        {
            m_SkinnedMeshRendererFace.SetBlendShapeWeight(ShapeKey_MouthOpen, 100.0f);
        }

        if (ResetTime > 0.0f)
        {
            Invoke("SetShapeReset", ResetTime);
            ResetTime = 0.0f;
        }
    }
    /// <summary>
    /// Copies the local pose from src onto dst, pairing children by name, and gives each dst
    /// rigidbody a velocity scaled by its distance from pos.
    /// </summary>
    void CopyTransformRecursively(Transform src, Transform dst, Vector3 velocity, Vector3 pos)
    {
        dst.localPosition = src.localPosition;
        dst.localRotation = src.localRotation;
        float distance = 0.4f;
        float len = Vector3.Distance(dst.transform.position, pos);
        float col = 0.0f;
        // The scale is distance/0.4 inside 0.4 units and 0 beyond. A bone 0.1 away gets 0.25 ×
        // velocity, and one 0.5 away gets no velocity.
        if (len < distance)
        {
            len = len / distance;
            col = Mathf.Pow(len, 1.0f);

        }


        if (dst.GetComponent<Rigidbody>())
        {
            dst.GetComponent<Rigidbody>().velocity = velocity * col;
        }

        foreach (Transform child in src)
        {
            // Children with no same-named match under dst are skipped together with their whole
            // subtree.
            Transform dstChild = dst.Find(child.name);
            if (dstChild)
            {
                CopyTransformRecursively(child, dstChild, velocity, pos);
            }
        }


    }

    /// <summary>
    /// The position is applied 0.02 seconds later through PosHosei instead of right away.
    /// </summary>
    public void SetPosH(Vector3 pos)//ハイポリモデルに変更した時距離が離れるので再調整
    {
        PosH = pos;
        Invoke("PosHosei", 0.02f);
    }

    void PosHosei()
    {
        transform.position = PosH;
    }
    public void SetIsRendered(IsRendered isrend)
    {
        m_IsRendered = isrend;
    }

    /// <summary>
    /// Adds to the inventory, which is capped at 10 items. A full box returns false and shows a
    /// message only to a Player-tagged character; a success queues a save.
    /// </summary>
    public bool AddItem(ItemSub itemsub)
    {
        if (items.Count >= 10)
        {
            if (this.tag == "Player")
            {
                SystemManager.Instance.MessageAdd(Localize.Instance.FindKey("Itembox is full."));
            }
            return false;
        }

        items.Add(itemsub);
        SaveGameManager.Instance.AddWaitSaveStatus(this);
        return true;
    }

    /// <summary>
    /// Changes how this character feels about the character with ID id, which is used as an index
    /// into Likability, so it has to be between 0 and the array length. The value is clamped to
    /// ±999 and can trigger revenge or end an attack.
    /// </summary>
    public void AddLike(int id, int like)//-50 bad 50 good
    {
        if (m_Health == null)
        {
            m_Health = this.GetComponent<Health>();

        }
        // Unknown ids (-1) and characters tagged Enemy keep no likability.
        if (id == -1 || this.tag == "Enemy")
        {
            return;
        }
        short Likability_Pre = Likability[id];
        int new_Likability = Likability[id] + like;

        // Clamped so the value fits the range the short array holds for this table: 990 + 30
        // becomes 999.
        if (new_Likability > 999)
        {
            new_Likability = 999;
        }
        if (new_Likability < -999)
        {
            new_Likability = -999;
        }
        Likability[id] = (short)new_Likability;
        // Revenge needs CharacterAI: once a negative change leaves the value below -10 (for
        // example -5 - 10 = -15), the AI targets that character and attacks.
        if (Likability[id] < -10 && Revenge && like < 0)
        {
            GameObject offender = SystemManager.Instance.GetCharacterObjFromID(id);
            if (offender != null)
            {
                m_CharacterAI.Agent_Target = SystemManager.Instance.GetCharacterObjFromID(id).transform;
                m_CharacterAI.ChangeMoveMode(CharacterAI.MoveMode.Attack);
                Debug.Log("AddLike Likability<-10 Attack " + this.name); //当事者同士はsaveされているので
            }
        }

        if (ID != -1)
        {
            SaveGameManager.Instance.AddWaitSaveStatus(this);
        }

        // When the changed entry belongs to the player character, PopCalcBegin runs, and this
        // branch also needs CharacterAI.
        if (id == SystemManager.Instance.m_CharacterStatus.ID)
        {
            SystemManager.Instance.PopCalcBegin();//プレイヤーの好感度に自分が変化があったら親愛度チェック
                                                  //からならprogramChat(彼は寛大な心の持ち主で人から親切にされたものを忘れない。→その後人から親切にされたものを忘れなくなってしまう。 })
            if (m_CharacterAI.isMoveMode == CharacterAI.MoveMode.Attack || m_CharacterAI.isMoveMode == CharacterAI.MoveMode.Chase)
            {
                // An attack stops only when the value crosses from negative to zero or above (for
                // example -5 + 10 = 5) and the current attacker is that same character.
                if (Likability_Pre < 0 && Likability[id] >= 0 && m_CharacterAI.GetAttacker().GetComponent<CharacterStatus>().ID == id)//俺の事が好きになったら攻撃やめ
                {

                    m_CharacterAI.ChangeMoveMode(CharacterAI.MoveMode.Idle);
                    m_CharacterAI.AttackerReset();
                }
            }
        }


        // The arrow is shown only while the character is rendered: up for a positive change, down
        // for zero or negative, parented to the head bone and removed 2 seconds later.
        if (m_IsRendered != null && m_IsRendered._isRendered)
        {

            if (like > 0)
            {

                if (m_ParticleArrowUp == null)
                {
                    m_ParticleArrowUp = Instantiate(ParticleManager.Instance.ArrowUp.gameObject);
                }
                if (m_Animator == null)
                {
                    m_Animator = GetComponent<Animator>();
                }
                if (m_ParticleArrowUp != null)//プレイヤーはnull
                {

                    m_ParticleArrowUp.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));//▼を設置
                    m_ParticleArrowUp.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                if (m_ParticleArrowDown == null)
                {
                    m_ParticleArrowDown = Instantiate(ParticleManager.Instance.ArrowDown.gameObject);
                }
                if (m_Animator == null)
                {
                    m_Animator = GetComponent<Animator>();
                }
                if (m_ParticleArrowDown != null)
                {

                    m_ParticleArrowDown.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));//▼を設置
                    m_ParticleArrowDown.transform.localPosition = Vector3.zero;
                }
            }
            Invoke("HideParticle", 2.0f);
        }
    }

    /// <summary>
    /// Changes mood with no clamp. A dead character (health at or below 0) is ignored, and m_Health
    /// has to be set, as it is after Awake.
    /// </summary>
    public void AddMood(int num)
    {
        if (m_Health.CurrentHealth <= 0)
        {
            return;
        }
        isMood += num;

        SaveGameManager.Instance.AddWaitSaveStatus(this);

        // While rendered, a positive change shows the smile mark and zero or negative shows the
        // angry mark, and both are removed 2 seconds later.
        if (m_IsRendered != null && m_IsRendered._isRendered)
        {

            if (num > 0)
            {
                if (m_ParticleMarkFaceSmile == null)
                {
                    m_ParticleMarkFaceSmile = Instantiate(ParticleManager.Instance.MarkFaceSmile.gameObject);
                }
                m_ParticleMarkFaceSmile.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));//▼を設置
                m_ParticleMarkFaceSmile.transform.localPosition = Vector3.zero;
            }
            else
            {
                if (m_ParticleMarkFaceAngry == null)
                {
                    m_ParticleMarkFaceAngry = Instantiate(ParticleManager.Instance.MarkFaceAngry.gameObject);
                }

                m_ParticleMarkFaceAngry.transform.SetParent(m_Animator.GetBoneTransform(HeadBone));//▼を設置
                m_ParticleMarkFaceAngry.transform.localPosition = Vector3.zero;
            }


            Invoke("HideParticle", 2.0f);
        }
    }

    /// <summary>
    /// Clamps to 0..100: 95 + 10 becomes 100, and 5 - 20 becomes 0. A save is queued either way.
    /// </summary>
    public void AddHungry(int num)
    {
        Hungry += num;
        if (Hungry < 0)
        {
            Hungry = 0;
        }
        if (Hungry > 100)
        {
            Hungry = 100;
        }

        SaveGameManager.Instance.AddWaitSaveStatus(this);
    }

    /// <summary>
    /// Like the arm and leg versions, this adds with no limit, can post a status message and queues
    /// a save.
    /// </summary>
    public void AddIntelligence(float num, bool MessageON = false)
    {
        Intelligence += num;
        if (MessageON)
        {
            AddStatusMessage("Intelligence", num);
        }
        SaveGameManager.Instance.AddWaitSaveStatus(this);

    }

    public void AddArmStrength(float num, bool MessageON = false)
    {
        ArmStrength += num;
        if (MessageON)
        {
            AddStatusMessage("Arm strength", num);
        }
        SaveGameManager.Instance.AddWaitSaveStatus(this);
    }

    public void AddLegStrength(float num, bool MessageON = false)
    {
        LegStrength += num;
        if (MessageON)
        {
            AddStatusMessage("Leg strength", num);
        }
        SaveGameManager.Instance.AddWaitSaveStatus(this);
    }

    /// <summary>
    /// Builds a message from the localized name, the signed amount and a suffix: 0.5 gives "... 0.5
    /// UP!!", and -0.5 gives "... -0.5 DOWN!!".
    /// </summary>
    void AddStatusMessage(string keyst, float num)
    {
        string mess = " UP!!";
        if (num < 0)
        {
            mess = " DOWN!!";
        }

        SystemManager.Instance.MessageAdd(Localize.Instance.FindKey(keyst) + num + mess);
    }

    /// <summary>
    /// Destroys each mark that exists and is active. Destroyed objects then compare equal to null,
    /// so the next AddLike or AddMood creates a new one. The first queued call to fire removes
    /// marks shown by later calls too.
    /// </summary>
    void HideParticle()
    {
        if (m_ParticleArrowUp != null)
        {
            if (m_ParticleArrowUp.activeSelf)
            {
                Destroy(m_ParticleArrowUp.gameObject);
            }
        }
        if (m_ParticleArrowDown != null)
        {
            if (m_ParticleArrowDown.activeSelf)
            {
                Destroy(m_ParticleArrowDown.gameObject);
            }
        }
        if (m_ParticleMarkFaceSmile != null)
        {
            if (m_ParticleMarkFaceSmile.activeSelf)
            {
                Destroy(m_ParticleMarkFaceSmile.gameObject);
            }
        }
        if (m_ParticleMarkFaceAngry != null)
        {
            if (m_ParticleMarkFaceAngry.activeSelf)
            {
                Destroy(m_ParticleMarkFaceAngry.gameObject);
            }
        }
    }

    /// <summary>
    /// Characters that have registered as defenders. Duplicates are not filtered, so the count can
    /// include the same object more than once.
    /// </summary>
    public List<GameObject> DefenderChara = new List<GameObject>();

    public void AddDefenderChara(GameObject obj)
    {
        DefenderChara.Add(obj);

    }
    public int GetDefenderCharaNum()
    {
        return DefenderChara.Count;

    }
}
