/*
 * Opens and closes a door of one or two leaves when a collider tagged Player, Character 1, Enemy
 * or Car enters or leaves its trigger. It does this by setting the Animator bool "Open" and, when
 * ScriptAnimationON is set, by moving the leaf transforms on each DoorAnime call. HitCnt counts
 * overlapping colliders: the door opens on every entry and closes when the count drops back to
 * zero. On entry the door is handed to SystemManager.DoorAnimeObjSet. DoorAnime hands it to
 * DoorAnimeObjDestory and shuts the occlusion portal once the door is fully closed and empty.
 * After the door has stayed fully open for a while, DoorHitObjCheck closes it if no one is nearby,
 * which covers exit events that never arrived.
 */
using UnityEngine;


public partial class DoorOpen : MonoBehaviour
{
    /// <summary>
    /// When true, DoorAnime moves the leaves itself. When false, only an Animator is used, and
    /// Start looks one up if none is assigned. An assigned Animator gets the "Open" bool in either
    /// mode.
    /// </summary>
    public bool ScriptAnimationON = true;

    public enum OpenType
    {
        Rotate,
        Slide,
    }

    public OpenType openType = OpenType.Slide;
    /// <summary>
    /// RotateLimit is in degrees of local Euler rotation and SlideLimit is in local position units.
    /// Both are the maximum offset on the moveXYZ axis.
    /// </summary>
    public float RotateLimit = 95;
    public float SlideLimit = 1;

    public float Speed = 1.6f;

    [SerializeField] private Animator animator;
    private Transform DoorLTrm;
    private Transform DoorRTrm;
    private Quaternion RotateOpenL;
    private Quaternion RotateOpenR;
    
    public enum XYZ
    {
        X,
        Y,
        Z,
    }
    public XYZ moveXYZ;
    [SerializeField] private int HitCnt;
    /// <summary>
    /// Per-axis offsets indexed by moveXYZ; only that index ever changes. The left leaf adds these
    /// offsets to its starting pose and the right leaf subtracts them, so the two leaves move
    /// apart.
    /// </summary>
    [SerializeField] private float[] Slide = new float[3];
    private float[] Rotate = new float[3];
    [SerializeField] private bool Open = false;
    [SerializeField]OcclusionPortal m_OcclusionPortal;
    /// <summary>
    /// Counts DoorAnime calls spent fully open. Every entry and every DoorHitObjCheck resets it to
    /// zero.
    /// </summary>
    int OpenedWaitCnt;
    /// <summary>
    /// Length of the overlap buffer. Only whether the hit count is zero is used, so more than ten
    /// nearby colliders changes nothing.
    /// </summary>
    const int MaxBuffer = 10;

    void Start()
    {
        //ドアアニメーション時のアニメーターを取得
        if(ScriptAnimationON == false)
        {
            if (this.animator == null)
            {
                this.animator = this.GetComponent<Animator>(); //ドアが着いてるオブジェクトを元に戻すアニメーションが消えちゃったので
                if (this.animator==null) this.animator = this.GetComponentInChildren<Animator>(); //ドアが着いてるオブジェクトを元に戻すアニメーションが消えちゃったので
            }
        }

        if (DoorL != null)
        {
            DoorLTrm = DoorL.transform;

            // The starting local pose becomes the base that DoorAnime adds offsets to, so leaves
            // must be in their closed pose when Start runs.
            PosOriginalL = DoorL.transform.localPosition;
            RotateOriginalL = DoorL.transform.localEulerAngles;
        }
        if (DoorR != null)
        {
            DoorRTrm = DoorR.transform;

            PosOriginalR = DoorR.transform.localPosition;
            RotateOriginalR = DoorR.transform.localEulerAngles;
        }

        //ドアに隣接した窓のカリングをこのドアのアニメ開始と同時に開くためここで参照取得
        m_OcclusionPortal = this.GetComponent<OcclusionPortal>();
    }


    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player" || collider.tag == "Character 1" || collider.tag == "Enemy" || collider.tag == "Car")
        {
            if (this.enabled == false) return;
            // A fresh entry restarts the open-wait count, so the occupancy check is postponed
            // while characters keep arriving.
            OpenedWaitCnt = 0;
            HitCnt += 1;
            if(animator!=null) animator.SetBool("Open", true);
            if(ScriptAnimationON)
            {
                Open = true;
                SystemManager.Instance.DoorAnimeObjSet(this);
            }

            //ドアに隣接した窓のカリングも、ドアが開いた時に開くように
            if (m_OcclusionPortal != null)
            {
                m_OcclusionPortal.open = true;
            }
        }

    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player" || collider.tag == "Character 1" || collider.tag == "Enemy" || collider.tag == "Car")
        {
            if (this.enabled == false) return;
            // The count never goes below zero, so an exit with no matching entry cannot push it
            // negative.
            if (HitCnt > 0) HitCnt -= 1; //これがエリアに複数タグが入ってて１０になっていたのでナシに
            if (HitCnt == 0)
            {
                DoorClose();
            }
        }
    }

    /// <summary>
    /// Stops the Animator and clears Open but moves nothing. Calls to DoorAnime then bring the
    /// leaves back to zero.
    /// </summary>
    void DoorClose() //ドアとプレイヤーが接触しない時にバグ防止の為にUpdateで発動
    {
        if (animator != null) animator.SetBool("Open", false);
        if(ScriptAnimationON)
        {
            Open = false;
        }
    }

    public bool DoorHitObjCheck()  //2023/03/03ドア回りのバグ防止チェックをスペースキーのメゾットから呼ぶことを可能に
    {
        //ドアが開いた時　一定時間したらアニメが終了しドアが閉まるので
        //閉まらない時に、OnTriggerに引っかからなかったらちゃんとON/OFFできないので
        //ドアの中に居て閉まらない状態になっちゃうので

        //プレイヤーがドアの渦中に入っているかどうかを、確認する。
        //アニメーション終了明示後、ドアが開ききった後

        OpenedWaitCnt = 0;
        string[] layerNames = { "Player", "Enemy" };
        int layerMask = LayerMask.GetMask(layerNames);

        Collider[] hitCollider = new Collider[MaxBuffer];

        float size = 2f;// 球の半径 //この数値を大きくすれば付近の判定になる。
        // This query selects by the Player and Enemy layers, while the triggers select by tag.
        // Only colliders within 2 units of the door's origin count.
        int hitCount = Physics.OverlapSphereNonAlloc(transform.position, size, hitCollider, layerMask);

        if (hitCount == 0)
        {
            // HitCnt is forced to zero so that DoorAnime's settle test can pass once the leaves
            // reach zero.
            HitCnt = 0;
            DoorClose();
            return false;
        }
        else
        {
            return true;
        }
    }

    public void DoorAnime()
    {
        if (openType == OpenType.Rotate)
        {
            if (Open)
            {
                if (Rotate[(int)moveXYZ] <= RotateLimit)
                {
                    // Opens at Speed × 200 degrees per second. With the default Speed of 1.6 that
                    // is 320°/s, so 95° takes about 0.3 s.
                    Rotate[(int)moveXYZ] += Time.deltaTime * Speed * 200;
                    if (Rotate[(int)moveXYZ] > RotateLimit)
                    {
                        Rotate[(int)moveXYZ] = RotateLimit;
                        // Once clamped, the next call sees Rotate equal to RotateLimit, adds again
                        // and clamps again. So this count rises by one on every call while the
                        // door is fully open, and the check runs on the 401st call.
                        OpenedWaitCnt += 1;
                        if (OpenedWaitCnt > 400)
                        {
                            DoorHitObjCheck();
                        }
                    }
                }
            }
            else
            {
                Rotate[(int)moveXYZ] -= Time.deltaTime * Speed * 200;
                if (Rotate[(int)moveXYZ] < 0)
                {
                    Rotate[(int)moveXYZ] = 0;
                }
            }
            if (DoorL != null) DoorLTrm.localEulerAngles = new Vector3(RotateOriginalL.x + Rotate[0], RotateOriginalL.y + Rotate[1], RotateOriginalL.z + Rotate[2]);
            // The right leaf rotates by the negative offset, which mirrors the left leaf.
            if (DoorR != null) DoorRTrm.localEulerAngles = new Vector3(RotateOriginalR.x - Rotate[0], RotateOriginalR.y - Rotate[1], RotateOriginalR.z - Rotate[2]);
        }
        else if (openType == OpenType.Slide)
        {
            if (Open)
            {
                // Slides at Speed units per second. With the defaults (1.6 and a limit of 1) the
                // door is fully open after about 0.63 s. The occupancy check then runs after 201
                // more calls.
                Slide[(int)moveXYZ] += Time.deltaTime * Speed;
                if (Slide[(int)moveXYZ] > SlideLimit)
                {
                    Slide[(int)moveXYZ] = SlideLimit;
                    OpenedWaitCnt += 1;
                    if (OpenedWaitCnt > 200)
                    {
                        DoorHitObjCheck();
                    }
                }
            }
            else
            {
                Slide[(int)moveXYZ] -= Time.deltaTime * Speed;
                if (Slide[(int)moveXYZ] < 0)
                {
                    Slide[(int)moveXYZ] = 0;
                }
            }
            if (DoorL != null) DoorLTrm.localPosition = new Vector3(PosOriginalL.x + Slide[0], PosOriginalL.y + Slide[1], PosOriginalL.z + Slide[2]);
            if (DoorR != null) DoorRTrm.localPosition = new Vector3(PosOriginalR.x - Slide[0], PosOriginalR.y - Slide[1], PosOriginalR.z - Slide[2]);
        }
        // Settled means no counted occupants, not opening, and both offset arrays zero on the
        // active axis. Only then is the door released from SystemManager and the portal closed.
        if (HitCnt==0 && Open == false && Rotate[(int)moveXYZ] == 0 && Slide[(int)moveXYZ] == 0)
        {
            SystemManager.Instance.DoorAnimeObjDestory(this);

            //ドアに隣接した窓のカリングも、ドアが閉じた時に閉じるように
            if (m_OcclusionPortal != null)
            {
                m_OcclusionPortal.open = false;
            }
        }
    }

    /// <summary>
    /// Zeroes the offset only. The transforms move on the next DoorAnime call, and HitCnt and the
    /// Animator are left as they are.
    /// </summary>
    public void DoorCloseInstant()
    {
        Open = false;
        OpenedWaitCnt = 0;
        if (openType == OpenType.Slide)
        {
            Slide[(int)moveXYZ] = 0;
        }
        else
        {
            Rotate[(int)moveXYZ] = 0;
        }
    }
}
