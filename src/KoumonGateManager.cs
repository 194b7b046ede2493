/*
 * Animates a pair of gate doors each frame by rotating or sliding them away from their starting
 * pose. Start caches each door's original local position and rotation, and Update calls DoorAnime.
 * DoorAnime moves an offset along the moveXYZ axis toward its limit while Open is true, and back
 * toward zero otherwise. The left door adds the offset and the right door subtracts it, so the two
 * move as mirror images, and isOpen and isClose report when an end is reached.
 */
using UnityEngine;
using DG.Tweening;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;

/// <summary>
/// 校門ドア用
/// </summary>
public partial class KoumonGateManager : MonoBehaviour
{
    public static KoumonGateManager Instance;

    //動かす方向
    public DoorOpen.XYZ moveXYZ;
    public DoorOpen.OpenType openType = DoorOpen.OpenType.Slide;

    public float RotateLimit = 95f;
    public float SlideLimit = 1f;

    /// <summary>
    /// Per-axis offsets for sliding (in units) and rotating (in degrees), indexed by the int value
    /// of moveXYZ, so that value must be 0, 1 or 2; only that axis changes.
    /// </summary>
    [SerializeField]
    private float[] Slide = new float[3];
    private float[] Rotate = new float[3];

    [SerializeField]
    public bool Open = false;
    public bool isOpen = false;

    public float Speed = 1.6f;

    public bool isClose = true;

    Transform DoorLTrm;
    Transform DoorRTrm;

    Quaternion RotateOriginalL;
    Quaternion RotateOriginalR;
    Quaternion RotateOpenL;
    Quaternion RotateOpenR;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (DoorL != null)
        {
            DoorLTrm = DoorL.transform;
            PosOriginalL = DoorL.transform.localPosition;
            RotateOriginalL = DoorL.transform.localRotation;
        }

        if (DoorR != null)
        {
            DoorRTrm = DoorR.transform;
            PosOriginalR = DoorR.transform.localPosition;
            RotateOriginalR = DoorR.transform.localRotation;


        }
    }

    // Update is called once per frame
    void Update()
    {
        DoorAnime();
    }

    public void DoorAnime()
    {
        if (openType == DoorOpen.OpenType.Rotate)
        {
            if (Open)
            {
                if (Rotate[(int)moveXYZ] < RotateLimit)
                {
                    // Rotation runs at Speed × 200 degrees per second. Example: Speed 1.6 gives
                    // 320 degrees per second, so the door reaches the 95 degree limit in about 0.3
                    // s.
                    Rotate[(int)moveXYZ] += Time.deltaTime * Speed * 200f;

                    if (Rotate[(int)moveXYZ] > RotateLimit)
                    {
                        Rotate[(int)moveXYZ] = RotateLimit;
                        isOpen = true;
                    }
                }
            }
            else
            {
                isOpen = false;
                Rotate[(int)moveXYZ] -= Time.deltaTime * Speed * 200f;

                if (Rotate[(int)moveXYZ] < 0)
                {
                    isClose = true;
                    Rotate[(int)moveXYZ] = 0;
                }
            }

            // Offsets are added to the cached Euler angles rather than to the current rotation, so
            // the pose depends only on the offset and does not drift.
            if (DoorL != null)
                DoorLTrm.localRotation = Quaternion.Euler(
                    new Vector3(
                        RotateOriginalL.eulerAngles.x + Rotate[0],
                        RotateOriginalL.eulerAngles.y + Rotate[1],
                        RotateOriginalL.eulerAngles.z + Rotate[2]
                    ));

            if (DoorR != null)
                DoorRTrm.localRotation = Quaternion.Euler(
                    new Vector3(
                        RotateOriginalR.eulerAngles.x - Rotate[0],
                        RotateOriginalR.eulerAngles.y - Rotate[1],
                        RotateOriginalR.eulerAngles.z - Rotate[2]
                    ));
        }
        else if (openType == DoorOpen.OpenType.Slide)
        {
            if (Open)
            {
                isClose = false;
                // Sliding runs at Speed units per second; with Speed 1.6 and SlideLimit 1, a door
                // opens in about 0.63 s.
                Slide[(int)moveXYZ] += Time.deltaTime * Speed;

                if (Slide[(int)moveXYZ] > SlideLimit)
                {
                    Slide[(int)moveXYZ] = SlideLimit;
                    isOpen = true;
                }
            }
            else
            {
                isOpen = false;
                Slide[(int)moveXYZ] -= Time.deltaTime * Speed;

                if (Slide[(int)moveXYZ] < 0)
                {
                    isClose = true;
                    Slide[(int)moveXYZ] = 0;
                }
            }

            if (DoorL != null)
                DoorLTrm.localPosition = new Vector3(
                    PosOriginalL.x + Slide[0],
                    PosOriginalL.y + Slide[1],
                    PosOriginalL.z + Slide[2]);

            if (DoorR != null)
                DoorRTrm.localPosition = new Vector3(
                    PosOriginalR.x - Slide[0],
                    PosOriginalR.y - Slide[1],
                    PosOriginalR.z - Slide[2]);
        }
    }
}
