/*
 * Poses a humanoid model by writing bone local rotations from code on each physics step. Awake
 * looks up bone Transforms through the Animator, keeping any already set in the inspector, and
 * records the starting Euler angles of the head and limbs. FixedUpdate branches on animeID: Walk1
 * swings the arms against the opposite legs, Idle1 only resets, and Sit1 and Sit2 write fixed
 * angles. Each branch calls PoseReset when animeID differs from isAnimeID, the id applied on the
 * last visible step, and OnEnable sets isAnimeID to None so the first visible step after enabling
 * resets the pose.
 */
using UnityEngine;
using DG.Tweening;

public partial class BoneScriptAnimation : MonoBehaviour
{

    //3Dモデルアニメーション
    public AnimeID isAnimeID;
    /// <summary>
    /// The requested animation. Only Walk1, Idle1, Sit1 and Sit2 have branches in FixedUpdate; any
    /// other value, including None, leaves the bones as they are.
    /// </summary>
    public AnimeID animeID = AnimeID.Walk1;

    [SerializeField]
    private bool Initialized;

    /// <summary>
    /// Humanoid slots passed to Animator.GetBoneTransform in Awake. Changing one in the inspector
    /// remaps which bone the matching _T field drives.
    /// </summary>
    [SerializeField]
    private HumanBodyBones
        HeadBone = HumanBodyBones.Head,
        NeckBone = HumanBodyBones.Neck,
        ShoulderL = HumanBodyBones.LeftShoulder,
        ShoulderR = HumanBodyBones.RightShoulder,
        ArmL = HumanBodyBones.LeftUpperArm,
        ArmR = HumanBodyBones.RightUpperArm,
        Arm2L = HumanBodyBones.LeftLowerArm,
        Arm2R = HumanBodyBones.RightLowerArm,
        HandL = HumanBodyBones.LeftHand,
        HandR = HumanBodyBones.RightHand,
        LegL = HumanBodyBones.LeftUpperLeg,
        LegR = HumanBodyBones.RightUpperLeg,
        KneeL = HumanBodyBones.LeftLowerLeg,
        KneeR = HumanBodyBones.RightLowerLeg,
        FootL = HumanBodyBones.LeftFoot,
        FootR = HumanBodyBones.RightFoot,
        UpperBody = HumanBodyBones.Spine,
        Chest = HumanBodyBones.Chest,
        Chest2 = HumanBodyBones.UpperChest,
        Hip = HumanBodyBones.Hips;

    /// <summary>
    /// Bone Transforms that FixedUpdate and PoseReset rotate. Any left unassigned are filled in
    /// Awake. Every one except Chest2_T is used without a null check, so the avatar must map all of
    /// those bones.
    /// </summary>
    [SerializeField]
    private Transform
        Head_T,
        Neck_T,
        Hip_T,
        Chest_T, Chest2_T,
        UpperBody_T,
        ShoulderL_T,
        ShoulderR_T,
        ArmL_T,
        ArmR_T,
        Arm2L_T,
        Arm2R_T,
        HandL_T,
        HandR_T,
        LegL_T,
        LegR_T,
        KneeL_T,
        KneeR_T,
        FootL_T,
        FootR_T;

    //回転させる数値
    private bool plus;
    private int KaitenJiku;
    /// <summary>
    /// Kaiten is the current swing angle in degrees and RotateV is its limit. The sign of vl sets
    /// the swing direction. PoseReset does not reset these, so a walk resumes from wherever it last
    /// stopped.
    /// </summary>
    private float Kaiten, RotateV = 26, vl = 0.7f;

    /// <summary>
    /// Visibility of this renderer gates all pose updates in FixedUpdate.
    /// </summary>
    [SerializeField]
    public SkinnedMeshRenderer m_Renderer;

    /// <summary>
    /// Pose selector. Only four values currently have behaviour, listed on animeID.
    /// </summary>
    public enum AnimeID
    {
        None,
        Walk1,
        Walk2,
        Walk3,
        Run1,
        Run2,
        Run3,
        Run4,
        Run5,
        Idle1,
        Idle2,
        Idle3,
        Idle4,
        Idle5,
        Sit1,
        Sit2,
        Sit3,
        Sit4,
        Sit5,
        Die1,
        Die2,
    }


    /// <summary>
    /// Resolves the bones and records their rest angles. This must run before FixedUpdate, because
    /// the walk uses ArmL_V, ArmR_V, LegL_V and LegR_V as the base for each swing.
    /// </summary>
    void Awake()
    {
        //Rendererを取得
        if (m_Renderer == null)
            m_Renderer = GetComponentInChildren<SkinnedMeshRenderer>();

        // GetBoneTransform returns null when the avatar does not map a bone. Only Chest2_T is
        // null-checked later, because UpperChest is an optional humanoid bone.
        if (Head_T == null) Head_T = GetComponent<Animator>().GetBoneTransform(HeadBone);
        if (Neck_T == null) Neck_T = GetComponent<Animator>().GetBoneTransform(NeckBone);
        if (Hip_T == null) Hip_T = GetComponent<Animator>().GetBoneTransform(Hip);
        if (Chest_T == null) Chest_T = GetComponent<Animator>().GetBoneTransform(Chest);
        if (Chest2_T == null) Chest2_T = GetComponent<Animator>().GetBoneTransform(Chest2);
        if (UpperBody_T == null) UpperBody_T = GetComponent<Animator>().GetBoneTransform(UpperBody);
        if (ShoulderL_T == null) ShoulderL_T = GetComponent<Animator>().GetBoneTransform(ShoulderL);
        if (ShoulderR_T == null) ShoulderR_T = GetComponent<Animator>().GetBoneTransform(ShoulderR);
        if (ArmL_T == null) ArmL_T = GetComponent<Animator>().GetBoneTransform(ArmL);
        if (ArmR_T == null) ArmR_T = GetComponent<Animator>().GetBoneTransform(ArmR);
        if (Arm2L_T == null) Arm2L_T = GetComponent<Animator>().GetBoneTransform(Arm2L);
        if (Arm2R_T == null) Arm2R_T = GetComponent<Animator>().GetBoneTransform(Arm2R);
        if (HandL_T == null) HandL_T = GetComponent<Animator>().GetBoneTransform(HandL);
        if (HandR_T == null) HandR_T = GetComponent<Animator>().GetBoneTransform(HandR);
        if (LegL_T == null) LegL_T = GetComponent<Animator>().GetBoneTransform(LegL);
        if (LegR_T == null) LegR_T = GetComponent<Animator>().GetBoneTransform(LegR);
        if (KneeL_T == null) KneeL_T = GetComponent<Animator>().GetBoneTransform(KneeL);
        if (KneeR_T == null) KneeR_T = GetComponent<Animator>().GetBoneTransform(KneeR);
        if (FootL_T == null) FootL_T = GetComponent<Animator>().GetBoneTransform(FootL);
        if (FootR_T == null) FootR_T = GetComponent<Animator>().GetBoneTransform(FootR);

        // eulerAngles reports values from 0 to 360, so a rest tilt of -10 is stored as 350.
        // Quaternion.Euler treats these as the same rotation.
        HeadV.x = Head_T.transform.localRotation.eulerAngles.x;
        HeadV.y = Head_T.transform.localRotation.eulerAngles.y;
        HeadV.z = Head_T.transform.localRotation.eulerAngles.z;
        ArmL_V.x = ArmL_T.transform.localRotation.eulerAngles.x;
        ArmL_V.y = ArmL_T.transform.localRotation.eulerAngles.y;
        ArmL_V.z = ArmL_T.transform.localRotation.eulerAngles.z;
        ArmR_V.x = ArmR_T.transform.localRotation.eulerAngles.x;
        ArmR_V.y = ArmR_T.transform.localRotation.eulerAngles.y;
        ArmR_V.z = ArmR_T.transform.localRotation.eulerAngles.z;
        Arm2L_V = Arm2L_T.transform.localRotation.eulerAngles;
        Arm2R_V = Arm2R_T.transform.localRotation.eulerAngles;
        LegL_V.x = LegL_T.transform.localRotation.eulerAngles.x;
        LegL_V.y = LegL_T.transform.localRotation.eulerAngles.y;
        LegL_V.z = LegL_T.transform.localRotation.eulerAngles.z;
        LegR_V.x = LegR_T.transform.localRotation.eulerAngles.x;
        LegR_V.y = LegR_T.transform.localRotation.eulerAngles.y;
        LegR_V.z = LegR_T.transform.localRotation.eulerAngles.z;
        KneeL_V = KneeL_T.transform.localRotation.eulerAngles;
        KneeR_V = KneeR_T.transform.localRotation.eulerAngles;
        FootL_V = FootL_T.transform.localRotation.eulerAngles;
        FootR_V = FootR_T.transform.localRotation.eulerAngles;

    }

    /// <summary>
    /// Clearing isAnimeID forces PoseReset on the next visible step, even when animeID has not
    /// changed while the component was disabled.
    /// </summary>
    void OnEnable()
    {
        isAnimeID = AnimeID.None;
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// The if blocks are separate, but their conditions exclude one another, so at most one pose
    /// runs per step.
    /// </summary>
    public void FixedUpdate()
    {
        // This early return also skips the update of isAnimeID. A change made while the model is
        // off screen therefore still triggers a reset once it becomes visible.
        if (m_Renderer.isVisible == false)
        {
            return;
        }

        // 歩き
        if (animeID == AnimeID.Walk1)
        {
            // Resetting first clears rotations that another pose set on bones the walk does not
            // write, such as the knees and hands.
            if (animeID != isAnimeID)
            {
                PoseReset();
            }

            // In FixedUpdate, Time.deltaTime is the fixed step. At the default 0.02 s, each step
            // adds 0.7 × 0.02 × 130 = 1.82 degrees, so a sweep from -26 to 26 takes about 29
            // steps.
            Kaiten += vl * Time.deltaTime * 130;
            // When the angle overshoots, it is clamped to the limit and vl is negated, which makes
            // the swing bounce between -26 and 26.
            if (Kaiten > RotateV)
            {
                Kaiten = RotateV; vl = -vl;
            }
            if (Kaiten < -RotateV)
            {
                Kaiten = -RotateV; vl = -vl;
            }

            // The left arm and right leg move together with +Kaiten, while the opposite pair gets
            // -Kaiten. The arms keep only their recorded x angle; their y is 0 and their z is the
            // same ±80 that PoseReset uses.
            ArmL_T.transform.localRotation = Quaternion.Euler(ArmL_V.x + Kaiten, 0, 80);
            LegR_T.transform.localRotation = Quaternion.Euler(LegR_V.x + Kaiten, 0, 0);

            ArmR_T.transform.localRotation = Quaternion.Euler(ArmR_V.x - Kaiten, 0, -80);
            LegL_T.transform.localRotation = Quaternion.Euler(LegL_V.x - Kaiten, 0, 0);
        }

        // 待機
        if (animeID == AnimeID.Idle1)
        {
            // Idle has no motion of its own. It only resets the pose when it is first selected.
            if (animeID != isAnimeID)
            {
                PoseReset();
            }
        }

        // 座り
        if (animeID == AnimeID.Sit1)
        {
            // The rotations below are constants rewritten on every step. PoseReset must run before
            // them, because it would otherwise overwrite them with its own values.
            if (animeID != isAnimeID)
            {
                PoseReset();
            }

            // The neck is not set here, so it keeps the 0 that PoseReset gave it.
            Head_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            Hip_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            Chest_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            if (Chest2_T != null) Chest2_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            UpperBody_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            ShoulderL_T.transform.localRotation = Quaternion.Euler(0, 4.898f, 0);
            ShoulderR_T.transform.localRotation = Quaternion.Euler(0, -4.616f, 0);

            ArmL_T.transform.localRotation = Quaternion.Euler(-20.354f, 0, 79.991f);
            ArmR_T.transform.localRotation = Quaternion.Euler(-19.369f, 0.026f, -80.075f);

            Arm2L_T.transform.localRotation = Quaternion.Euler(16.470f, 33.656f, 22.617f);
            Arm2R_T.transform.localRotation = Quaternion.Euler(16.470f, -33.656f, -22.617f);

            HandL_T.transform.localRotation = Quaternion.Euler(73.250f, -10.656f, -37.700f);
            HandR_T.transform.localRotation = Quaternion.Euler(67.289f, -17.664f, 9.705f);

            LegL_T.transform.localRotation = Quaternion.Euler(-94.9f, 0, 0);
            LegR_T.transform.localRotation = Quaternion.Euler(-91.5f, 0, 0);

            KneeL_T.transform.localRotation = Quaternion.Euler(68.81f, 0, 0);
            KneeR_T.transform.localRotation = Quaternion.Euler(61.429f, 0, 0);

            FootL_T.transform.localRotation = Quaternion.Euler(13.926f, 0, 0);
            FootR_T.transform.localRotation = Quaternion.Euler(16.192f, 0, 0);
        }

        // テーブル
        if (animeID == AnimeID.Sit2)
        {
            // This pose tilts the head, neck, chest and upper body forward, and raises both upper
            // arms by about 90 degrees.
            if (animeID != isAnimeID)
            {
                PoseReset();
            }

            Head_T.transform.localRotation = Quaternion.Euler(-23.521f, 0, 0);
            Neck_T.transform.localRotation = Quaternion.Euler(-23.037f, 0, 0);
            Hip_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            Chest_T.transform.localRotation = Quaternion.Euler(19.187f, 0, 0);
            if (Chest2_T != null) Chest2_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            UpperBody_T.transform.localRotation = Quaternion.Euler(28.628f, 0, 0);
            ShoulderL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            ShoulderR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);

            ArmL_T.transform.localRotation = Quaternion.Euler(-93.6f, 0, 0);
            ArmR_T.transform.localRotation = Quaternion.Euler(-87.11f, 0, -80);

            Arm2L_T.transform.localRotation = Quaternion.Euler(-0.9f, 146.8f, 18.7f);
            Arm2R_T.transform.localRotation = Quaternion.Euler(1.499f, -150.283f, -17.525f);

            HandL_T.transform.localRotation = Quaternion.Euler(7.3f, 24.801f, -31.36f);
            HandR_T.transform.localRotation = Quaternion.Euler(67.289f, -17.664f, 9.705f);

            LegL_T.transform.localRotation = Quaternion.Euler(-76.89f, 0, 0);
            LegR_T.transform.localRotation = Quaternion.Euler(-83.01f, 0, 0);

            KneeL_T.transform.localRotation = Quaternion.Euler(46.883f, 0, 0);
            KneeR_T.transform.localRotation = Quaternion.Euler(120, 0, 0);

            FootL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
            FootR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        // Recording the applied id stops PoseReset from running again on the next step. Without
        // this line, the reset would run every step before each pose.
        isAnimeID = animeID;
    }

    /// <summary>
    /// Puts every mapped bone at zero local rotation, except the upper arms, which go to z = ±80.
    /// This is the neutral pose that each animation starts from.
    /// </summary>
    private void PoseReset()
    {
        Head_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        Neck_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        Hip_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        Chest_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (Chest2_T != null) Chest2_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        UpperBody_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        ShoulderL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        ShoulderR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        ArmL_T.transform.localRotation = Quaternion.Euler(0, 0, 80);
        ArmR_T.transform.localRotation = Quaternion.Euler(0, 0, -80);
        Arm2L_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        Arm2R_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        HandL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        HandR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        LegL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        LegR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        KneeL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        KneeR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        FootL_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
        FootR_T.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
