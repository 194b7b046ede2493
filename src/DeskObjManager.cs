/*
 * Spawns hand-held and desk props for characters. GetObj maps a Type to its prefab field and takes
 * a copy from ObjectPool at the given transform. When ParentSet is true it attaches the copy to
 * that transform and applies a fixed local pose chosen by type, by sex (1 takes the boy pose, any
 * other value the girl pose) and, for some types, by substrings of the parent's name. The
 * isTrmLeft and isTrmRight helpers pick the hand side for the dumbbell, and ShowDanbel only
 * toggles the HideDanberu object.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;

public partial class DeskObjManager : MonoBehaviour
{
    public static DeskObjManager Instance;
    /// <summary>
    /// Prop kinds passed to GetObj, which matches each one with its own if statement rather than by
    /// enum value.
    /// </summary>
    public enum Type
    {
        Enpitu,
        SmartPhone,
        Book,
        Note,
        Bentou,
        Onigiri,
        Sandwich,
        YakisobaPan,
        Coffee,
        Greentea,
        Hasi,
        Knife,
        Fork,
        CoffeeDesk,
        GreenteaDesk,
        MeronSodaCafeTable,
        OrangeJuiceCafeTable,
        ColaCafeTable,
        Danberu,
        Spoon
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// True when the name contains "Left" or "_L" anywhere, so both "LeftHand" and "Hand_L" count;
    /// the test is a plain substring search with the case as written.
    /// </summary>
    bool isTrmLeft(Transform trm)
    {
        if (trm.name.IndexOf("Left") >= 0 || trm.name.IndexOf("_L") >= 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Mirror of isTrmLeft for "Right" or "_R". A name may match both, and GetObj then applies the
    /// left pose and then the right pose, so the right one is what remains.
    /// </summary>
    bool isTrmRight(Transform trm)
    {
        if (trm.name.IndexOf("Right") >= 0 || trm.name.IndexOf("_R") >= 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// trm is the anchor, such as a hand bone or a seat; sex only matters for poses that differ
    /// between 1 and any other value. Returns the activated copy whether or not it was parented.
    /// </summary>
    public GameObject GetObj(Transform trm, Type m_type, bool ParentSet = true, int sex = 0)
    {
        GameObject m_obj = null;
        if (m_type == Type.Enpitu) m_obj = Enpitu;
        if (m_type == Type.SmartPhone) m_obj = SmartPhone;
        if (m_type == Type.Note) m_obj = Note;
        if (m_type == Type.Book) m_obj = Book;
        if (m_type == Type.Onigiri) m_obj = Onigiri;
        if (m_type == Type.Bentou) m_obj = Bentou;
        if (m_type == Type.Sandwich) m_obj = Sandwich;
        if (m_type == Type.YakisobaPan) m_obj = YakisobaPan;
        if (m_type == Type.Coffee) m_obj = Coffee;
        if (m_type == Type.Greentea) m_obj = Greentea;
        if (m_type == Type.Hasi) m_obj = Hasi;
        if (m_type == Type.Knife) m_obj = Knife;
        if (m_type == Type.Fork) m_obj = Fork;
        if (m_type == Type.Spoon) m_obj = Spoon;
        if (m_type == Type.Danberu) m_obj = Danberu;

        // The copy starts at the anchor's world position and rotation; with ParentSet false it
        // stays there unparented and keeps that pose.
        GameObject newObj = ObjectPool.Instantiate(m_obj, trm.position, trm.rotation);

        if (ParentSet)
        {
            // Parenting first and then zeroing the local position and rotation puts the prop
            // exactly on the anchor; the type branches below overwrite this default with tuned
            // offsets in the anchor's local space.
            newObj.transform.SetParent(trm);
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localRotation = Quaternion.Euler(0f,0f,0f);

            bool MixamoRig = false;
            //mixamo rig
            if (trm.name.IndexOf("mixamo") >= 0) MixamoRig = true;

            // The dumbbell pose is chosen in three tiers: Mixamo rig, then sex 1, then everything
            // else, each with separate left and right offsets. A bone named neither left nor right
            // keeps the zeroed pose. Example: "mixamorig:RightHand" takes the first tier's right
            // offset (-0.186, -0.06, -0.045).
            if (m_type == Type.Danberu)
            {
                if (MixamoRig)
                {
                    if (isTrmLeft(trm))
                    {
                        newObj.transform.localPosition = new Vector3(-0.170f, -0.026f, -0.091f);
                        newObj.transform.localRotation = Quaternion.Euler(-99.538f, -115.126f, -62.5979f);
                    }
                    if (isTrmRight(trm))
                    {
                        newObj.transform.localPosition = new Vector3(-0.186f, -0.06f, -0.045f);
                        newObj.transform.localRotation = Quaternion.Euler(-100.694f, -53.574f, -123.557f);
                    }
                }
                else if (sex == 1)
                {
                    if (isTrmLeft(trm))
                    {
                        newObj.transform.localPosition = new Vector3(-0.256f, -0.166f, 0.164f);
                        newObj.transform.localRotation = Quaternion.Euler(-99.538f, -115.126f, 22.28799f);
                    }
                    if (isTrmRight(trm))
                    {
                        newObj.transform.localPosition = new Vector3(-0.076f, -0.129f, 0.211f);
                        newObj.transform.localRotation = Quaternion.Euler(-100.694f, -53.574f, -35.13f);
                    }
                }
                else
                {
                    if (isTrmLeft(trm))
                    {
                        newObj.transform.localPosition = new Vector3(-0.268f, -0.164f, 0.157f);
                        newObj.transform.localRotation = Quaternion.Euler(-99.538f, -115.126f, 22.28799f);
                    }
                    if (isTrmRight(trm))
                    {
                        newObj.transform.localPosition = new Vector3(-0.027f, -0.1388f, 0.19f);
                        newObj.transform.localRotation = Quaternion.Euler(-100.694f, -53.574f, -35.13f);
                    }
                }
            }

            // Pencil, knife and fork share the same two hand poses.
            if (m_type == Type.Enpitu)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(0.0869f, 0.0171f, 0.0653f);
                    newObj.transform.localRotation = Quaternion.Euler(217.570f, 0f, 0f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.1353f, 0.0275f, 0.0877f);
                    newObj.transform.localRotation = Quaternion.Euler(-137.825f, -7.1740f, -3.6659f);
                }
            }

            // The smartphone uses one pose for every sex.
            if (m_type == Type.SmartPhone)
            {
                newObj.transform.localPosition = new Vector3(-0.153f, -0.053f, 0.06f);
                newObj.transform.localRotation = Quaternion.Euler(-154.56f, -7.9829f, 7.4949f);
            }
            // The note's offset depends on the seat it is parented to. Names containing "Group
            // 2906" or either spelling of "officechairblue" get the first offset, and any other
            // anchor gets the second, turned -90 degrees about Y.
            if (m_type == Type.Note)
            {
                if (trm.gameObject.name.IndexOf("Group 2906") >= 0 || trm.gameObject.name.IndexOf("officechairblue") >= 0 || trm.gameObject.name.IndexOf("officechairBlue") >= 0)
                {
                    newObj.transform.localPosition = new Vector3(0.108f, 0.398f, 0.735f);
                    newObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                }
                else
                {
                    newObj.transform.localPosition = new Vector3(-0.2122f, 0.7428f, 0.0831f);
                    newObj.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
                }
            }
            // Book, lunch box, coffee and green tea ignore sex and use one fixed pose each.
            if (m_type == Type.Book)
            {
                newObj.transform.localPosition = new Vector3(-0.384f, 0.397f, 0.375f);
                newObj.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
            }
            // Chopsticks differ by sex only in position; the two rotations are equal up to
            // rounding.
            if (m_type == Type.Hasi)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(0.1746f, -0.1564f, -0.0492f);
                    newObj.transform.localRotation = Quaternion.Euler(-137.825f, -7.174011f, -116.83f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.2169f, -0.1319f, -0.0377f);
                    newObj.transform.localRotation = Quaternion.Euler(-137.825f, -7.1740f, -116.83f);
                }
            }
            if (m_type == Type.Knife)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(0.0869f, 0.0171f, 0.0653f);
                    newObj.transform.localRotation = Quaternion.Euler(217.570f, 0f, 0f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.1353f, 0.0275f, 0.0877f);
                    newObj.transform.localRotation = Quaternion.Euler(-137.825f, -7.1740f, -3.6659f);
                }
            }
            if (m_type == Type.Fork)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(0.0869f, 0.0171f, 0.0653f);
                    newObj.transform.localRotation = Quaternion.Euler(217.570f, 0f, 0f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.1353f, 0.0275f, 0.0877f);
                    newObj.transform.localRotation = Quaternion.Euler(-137.825f, -7.1740f, -3.6659f);
                }
            }
            // Onigiri, sandwich and yakisoba bread each have separate boy and girl offsets; the
            // yakisoba bread rotation is the same for both.
            if (m_type == Type.Onigiri)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(-0.008f, -0.034f, -0.015f);
                    newObj.transform.localRotation = Quaternion.Euler(-19f, 25.761f, -51.44f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.069f, -0.059f, -0.029f);
                    newObj.transform.localRotation = Quaternion.Euler(-8.9f, 37f, -51.44f);
                }
            }
            if (m_type == Type.Bentou)
            {
                newObj.transform.localPosition = new Vector3(-0.4332f, 0.7208f, 0.097f);
                newObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
            if (m_type == Type.Sandwich)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(-0.035f, -0.202f, -0.093f);
                    newObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.108f, -0.185f, -0.146f);
                    newObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                }
            }
            if (m_type == Type.YakisobaPan)
            {
                if (sex == 1)
                {
                    //boy
                    newObj.transform.localPosition = new Vector3(0.067f, -0.034f, 0.166f);
                    newObj.transform.localRotation = Quaternion.Euler(60.2f, 112.1f, 2.9f);
                }
                else
                {
                    //girl
                    newObj.transform.localPosition = new Vector3(0.1541f, -0.0572f, 0.1351f);
                    newObj.transform.localRotation = Quaternion.Euler(60.2f, 112.1f, 2.9f);
                }
            }
            if (m_type == Type.Coffee)
            {
                newObj.transform.localPosition = new Vector3(0.077f, 0f, -0.037f);
                newObj.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            }
            if (m_type == Type.Greentea)
            {
                newObj.transform.localPosition = new Vector3(0.077f, 0f, -0.037f);
                newObj.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            }
        }
        // Activation comes last on both paths, after any parenting and posing.
        newObj.SetActive(true);
        return newObj;
    }
    /// <summary>
    /// Shows or hides the HideDanberu object; dumbbells spawned by GetObj are not affected.
    /// </summary>
    public void ShowDanbel(bool bl)
    {
        HideDanberu.SetActive(bl);
    }
}
