/*
 * Replaces a character's active body with a prebuilt body in a different outfit, carrying over its
 * face object, state, position and class-roster entry. ChangeCloth takes the target body from
 * RestoreObj, or otherwise from the MobBody arrays chosen by sex and outfit, and indexes them with
 * an ID from ChairManager. It copies status, AI, timing and chat state into the target, moves the
 * "face" object onto the target's head bone with an offset for each outfit, hides the old body and
 * writes the new one into the StudentManager array for its classroom. Any check that fails along
 * the way returns false, and the swap happens only when it returns true.
 */
using UnityEngine;

public partial class CharacterBaseManager : MonoBehaviour
{
    /// <summary>
    /// With no RestoreObj, Dougi, Pajama, Soccer and Tennis match no body array, so nextChara stays
    /// null and the method logs an error and returns false.
    /// </summary>
    public enum Cloth
    {
        SeihukuA, SeihukuB, Swim, Dougi, Pajama,
        Baske, BaseBall, Ballet, Soccer, Tennis,
        Gym, Rikujo
    }
    public static CharacterBaseManager Instance;
    /// <summary>
    /// The humanoid head bone, looked up both on the old body and on the new body.
    /// </summary>
    HumanBodyBones HeadBone = HumanBodyBones.Head;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {

    }
    /// <summary>
    /// The source body and its AI Root are activated and its Animator is enabled before the head
    /// bone is looked up. Any failed lookup returns false. A missing "face" child also hides gobj.
    /// A target body that is already active is refused, so one prebuilt body can't be taken by two
    /// characters.
    /// </summary>
    public bool ChangeCloth(GameObject gobj, Cloth cloth, GameObject RestoreObj = null)
    {
        var c_CharacterStatus = gobj.GetComponent<CharacterStatus>();
        var c_AI = gobj.GetComponent<CharacterAI>();
        var c_AI_T = gobj.GetComponent<CharacterAI_Time>();
        var c_ChatEvent = gobj.GetComponent<ChatEvent>();
        if (!gobj.activeSelf)
        {
            gobj.SetActive(true);
        }
        if (!c_AI.Root.activeSelf)
        {
            c_AI.Root.SetActive(true);
        }
        var anim = gobj.GetComponent<Animator>();
        anim.enabled = true;
        var Headtrm = anim.GetBoneTransform(HeadBone);
        var isRendered = gobj.GetComponentInChildren<IsRendered>();
        if (Headtrm == null)
        {
            Debug.LogError("Headtrm==null gobj.name=" + gobj.name);
            return false;
        }
        if (!gobj.GetComponent<CharacterAI>().Root.activeSelf)
        {
            gobj.GetComponent<CharacterAI>().Root.SetActive(true);
        }
        var FaceTransform = Headtrm.Find("face");
        if (FaceTransform == null)
        {
            gobj.SetActive(false);
            return false;
        }
        GameObject HeadObj = FaceTransform.gameObject;
        GameObject Eyes = new GameObject();
        if (HeadObj == null)
        {
            Debug.LogError("HeadObj==null  NotFound \"face\" Headボーンにfaceオブジェクトがない");
            return false;
        }
        // Boy arrays are indexed with IDnum - 8 and girl arrays with IDnum, so a boy with IDnum 10
        // gets element 2 of the chosen array.
        int IDnum = ChairManager.Instance.GetID(c_CharacterStatus.ID);
        GameObject nextChara = null;
        // A RestoreObj overrides both sex and outfit when the target body is chosen.
        if (RestoreObj != null)
        {
            nextChara = RestoreObj;
        }
        else if (c_CharacterStatus.Sex == 0)
        {
            Debug.Log("IDnum-8=" + (IDnum - 8));
            if (cloth == Cloth.Swim)
            {
                nextChara = MobBody_BoySwim[IDnum - 8];
            }
            if (cloth == Cloth.SeihukuA)
            {
                nextChara = MobBody_BoyA[IDnum - 8];
            }
            if (cloth == Cloth.SeihukuB)
            {
                nextChara = MobBody_BoyB[IDnum - 8];
            }
            if (cloth == Cloth.Ballet)
            {
                nextChara = MobBody_BoyBallet[IDnum - 8];
            }
            if (cloth == Cloth.Gym)
            {
                nextChara = MobBody_BoyGym[IDnum - 8];
            }
            if (cloth == Cloth.Baske)
            {
                nextChara = MobBody_BoyBaske[IDnum - 8];
            }
            if (cloth == Cloth.BaseBall)
            {
                nextChara = MobBody_BoyBaseBall[IDnum - 8];
            }
            if (cloth == Cloth.Rikujo)
            {
                nextChara = MobBody_BoyRikujo[IDnum - 8];
            }
        }
        else
        {
            if (cloth == Cloth.Swim)
            {
                nextChara = MobBody_GirlSwim[IDnum];
            }
            if (cloth == Cloth.SeihukuA)
            {
                nextChara = MobBody_GirlA[IDnum];
            }
            if (cloth == Cloth.SeihukuB)
            {
                nextChara = MobBody_GirlB[IDnum];
            }
            if (cloth == Cloth.Ballet)
            {
                nextChara = MobBody_GirlBallet[IDnum];
            }
            if (cloth == Cloth.Gym)
            {
                nextChara = MobBody_GirlGym[IDnum];
            }
            if (cloth == Cloth.Baske)
            {
                nextChara = MobBody_GirlBaske[IDnum];
            }
            if (cloth == Cloth.BaseBall)
            {
                nextChara = MobBody_GirlBaseBall[IDnum];
            }
            if (cloth == Cloth.Rikujo)
            {
                nextChara = MobBody_GirlRikujo[IDnum];
            }
        }
        if (nextChara == null)
        {
            Debug.LogError(gobj.name + " RestoreObj=" + RestoreObj + " cloth=" + cloth);
            return false;
        }
        if (nextChara.activeSelf)
        {
            return false;
        }
        CharacterStatus m_CharacterStatus = nextChara.GetComponent<CharacterStatus>();
        CharacterAI_Time m_CharacterTime = nextChara.GetComponent<CharacterAI_Time>();
        CharacterAI m_AI = nextChara.GetComponent<CharacterAI>();
        if (c_CharacterStatus == null)
        {
            Debug.Log(gobj.name + " cloth=" + cloth + " c_CharacterStatus=null");
            return false;
        }
        if (m_CharacterStatus == null)
        {
            Debug.Log(gobj.name + " cloth=" + cloth + " m_CharacterStatus=null");
            return false;
        }
        // State is copied into the target while it is still inactive, and it is then activated
        // before the timing and chat copies.
        m_CharacterStatus.DeepCopy(c_CharacterStatus, true);
        m_AI.DeepCopy(c_AI);
        nextChara.SetActive(true);
        var m_HeadBone = nextChara.GetComponent<Animator>().GetBoneTransform(HeadBone);
        if (m_HeadBone == null)
        {
            Debug.LogError("m_HeadBone == null");
        }
        // A normal change passes the pending move through SetNextMove and a restore passes it
        // through CopyCompleted. NowState is copied in both cases whenever the source has a timing
        // component.
        if (c_AI_T != null && RestoreObj == null)
        {
            m_CharacterTime.SetNextMove(c_AI_T.GetNextMove());
        }
        if (c_AI_T != null && RestoreObj != null)
        {
            m_CharacterTime.CopyCompleted(c_AI_T.GetNextMove());
        }
        if (c_AI_T != null)
        {
            m_CharacterTime.NowState = c_AI_T.NowState;
        }
        nextChara.GetComponent<ChatEvent>().DeepCopy(c_ChatEvent);
        nextChara.transform.SetPositionAndRotation(gobj.transform.position, gobj.transform.rotation);
        Vector3 vec3Eyes = new Vector3();
        if (Eyes != null)
        {
            vec3Eyes = Eyes.transform.localPosition;
        }
        // The same face object is moved onto the new head bone; SetParent keeps its world position
        // until one of the branches below sets a local offset.
        HeadObj.transform.SetParent(m_HeadBone);

        // Gym and Rikujo use fixed offsets for sex 0 and 1; any other sex keeps the position from
        // the reparenting. Ballet has its own offset only for sex 0; Ballet with other sexes and
        // all remaining outfits use the target's HeadPos.
        if (cloth == Cloth.Gym)
        {
            if (m_CharacterStatus.Sex == 0)
            {
                HeadObj.transform.localPosition = new Vector3(0, -0.03f, 0);
            }
            else if (m_CharacterStatus.Sex == 1)
            {
                HeadObj.transform.localPosition = new Vector3(-0.002f, 0.0333f, 0.026f);
            }
        }
        else if (cloth == Cloth.Rikujo)
        {
            if (m_CharacterStatus.Sex == 0)
            {
                HeadObj.transform.localPosition = new Vector3(0, -0.016f, 0);
            }
            else if (m_CharacterStatus.Sex == 1)
            {
                HeadObj.transform.localPosition = new Vector3(0, -0.0062f, 0.0155f);
            }
        }
        else if (cloth == Cloth.Ballet && m_CharacterStatus.Sex == 0)
        {
            if (m_CharacterStatus.Sex == 0)
            {
                HeadObj.transform.localPosition = new Vector3(0, -0.03f, 0);
            }
        }
        else
        {
            HeadObj.transform.localPosition = m_CharacterStatus.HeadPos;
        }
        // The face rotation is always reset to identity against the new head bone.
        HeadObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (Eyes != null)
        {
            Eyes.transform.SetParent(m_HeadBone.Find("eyes"));
            Eyes.transform.localPosition = vec3Eyes;
        }
        
        // The old body is hidden only after the new one has its transform and face. SetPosH then
        // gets the old body's position.
        gobj.SetActive(false);
        nextChara.SetActive(true);
        m_CharacterStatus.SetPosH(gobj.transform.position);
        // isClothChanged is set only for a normal change, so a restore doesn't mark the body as
        // changed.
        if (RestoreObj == null)
        {
            m_AI.isClothChanged = true;
        }
        // Each classroom covers 16 IDs: 11 starts at ID 1, 12 at 17, 21 at 33, 22 at 49, 31 at 65
        // and 32 at 81, so ID 20 in classroom 12 goes to Students1_2[3]. Any other classroom id
        // leaves every roster unchanged.
        var classroomId = StudentManager.Instance.GetClassroomFromID(m_CharacterStatus.ID);
        if(classroomId == 11)
        {
            StudentManager.Instance.Students1_1[m_CharacterStatus.ID - 1] = nextChara;

        }
        if (classroomId == 12)
        {
            StudentManager.Instance.Students1_2[m_CharacterStatus.ID - 17] = nextChara;
        }
        if (classroomId == 21)
        {
            StudentManager.Instance.Students2_1[m_CharacterStatus.ID - 33] = nextChara;
        }
        if (classroomId == 22)
        {
            StudentManager.Instance.Students2_2[m_CharacterStatus.ID - 49] = nextChara;
        }
        if (classroomId == 31)
        {
            StudentManager.Instance.Students3_1[m_CharacterStatus.ID - 65] = nextChara;
        }
        if (classroomId == 32)
        {
            StudentManager.Instance.Students3_2[m_CharacterStatus.ID - 81] = nextChara;
        }
        return true;
    }


}
