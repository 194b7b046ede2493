/*
 * Moves a flying enemy through Stop, TakeOff, Fly and Landing. A per-instance timer rolls a new
 * mode from time to time. The flight modes move it toward a random point from
 * UFOManager.Instance.UFO_RandomPoint, and arriving turns TakeOff into Fly and Landing into Stop.
 * While it flies, falling health starts the turret and raises speed stage by stage. At zero health
 * it disables both turrets and itself and frees the Rigidbody half a second later; Reset refreezes
 * it, heals it and clears the attack stage.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class UFO_AI : MonoBehaviour
{
    [SerializeField]
    private MoveMode isMoveMode;

    [SerializeField]
    private Transform GotoPos;

    [SerializeField]
    private float WingAnime;//翼アニメーション幅

    private float CntTime;//カウントタイム
    private float TimeOri;//個別時間
    MoveMode NewMoveMode = MoveMode.None;//新モード

    private Health m_Health;//HP管理
    private Rigidbody m_Rigidbody;//Rigidbody管理
    bool isDie = false;
    public SimpleTurret m_SimpleTurret;//攻撃タレット１
    public SimpleTurret m_SimpleTurret2;//攻撃タレット２

    bool WingAnimeOpen = true;//解放
    [SerializeField]
    private int isAttackMode = 0;//攻撃モード
    public float speed = 1.0f;

    void Awake()
    {
        // Int Random.Range returns a whole number from 0 to 9, so rolls come every 10 minus that
        // many seconds; for example, 7 gives a roll about every 3 seconds.
        TimeOri = Random.Range(0, 10);//初期時間設定
        m_Health = this.GetComponent<Health>();
        m_Rigidbody = this.GetComponent<Rigidbody>();

        // Replaces any inspector value of m_SimpleTurret with the SimpleTurret on this object;
        // m_SimpleTurret2 keeps its assigned value.
        m_SimpleTurret = GetComponent<SimpleTurret>();
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        // FreezeAll lets the death check in Update see non-None constraints again, so the next
        // death schedules RigidbodyON.
        m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        m_Health.Heal(m_Health.MaxHealth);
        isDie = false;
        isAttackMode = 0;
    }


    // Update is called once per frame
    void Update()
    {

        if (m_Health.CurrentHealth <= 0)
        {
            if (m_Rigidbody.constraints != RigidbodyConstraints.None)
            {
                // isDie keeps the delayed RigidbodyON from being scheduled more than once.
                if (!isDie)
                {
                    isDie = true;
                    Invoke("RigidbodyON", 0.5f);
                }
            }

            m_SimpleTurret.enabled = false;
            m_SimpleTurret2.enabled = false;


            this.enabled = false;

            return;

        }



        CntTime += Time.deltaTime;
        //タイマー発動で向かう場所変更
        if (CntTime + TimeOri > 10)
        {
            CntTime = 0;

            //更に違うモードで移動が最優先
            if (isMoveMode != MoveMode.TakeOff && isMoveMode != MoveMode.Landing)
            {
                // Random.Range(0, 4) yields 0 to 3, which is Stop, TakeOff, Fly or Landing by enum
                // order; TakeOff and Landing get no new roll, so they last until arrival.
                NewMoveMode = (MoveMode)Random.Range(0, 4);
                //フライ停止禁止
                if (isMoveMode == MoveMode.Fly && NewMoveMode == MoveMode.Stop)
                {
                    NewMoveMode = MoveMode.Landing;
                }
                //停止はストップorフライ禁止
                if (isMoveMode == MoveMode.Stop)
                {
                    // From Stop, only Stop (no change) or TakeOff can result; None leaves the mode
                    // as it is.
                    if (NewMoveMode == MoveMode.Landing || NewMoveMode == MoveMode.Fly)
                    {
                        NewMoveMode = MoveMode.None;
                    }

                }



                //全ての状態でランディングだけの変更は禁止
                if (isMoveMode == MoveMode.Landing)
                {
                    NewMoveMode = MoveMode.None;
                }
                //全ての状態でテイク・オフだけの変更は禁止
                if (isMoveMode == MoveMode.TakeOff)
                {
                    NewMoveMode = MoveMode.None;
                }
            }

            //離陸・飛行は新しい移動先を設定
            if ((NewMoveMode == MoveMode.TakeOff && isMoveMode != MoveMode.TakeOff) || NewMoveMode == MoveMode.Fly)
            {
                GotoPos = UFOManager.Instance.UFO_RandomPoint[Random.Range(0, UFOManager.Instance.UFO_RandomPoint.GetLength(0))];
            }
            //着陸は新しい着陸先を設定
            if (NewMoveMode == MoveMode.Landing)
            {
                GotoPos = UFOManager.Instance.UFO_RandomPoint[Random.Range(0, UFOManager.Instance.UFO_RandomPoint.GetLength(0))];
            }
            //新モードを反映
            if (NewMoveMode != MoveMode.None)
            {
                isMoveMode = NewMoveMode;
                NewMoveMode = MoveMode.None;
            }

        }

        //離陸・飛行・着陸モードの処理
        if (isMoveMode == MoveMode.TakeOff || isMoveMode == MoveMode.Fly || isMoveMode == MoveMode.Landing)
        {
            //HPで出力・攻撃モード設定
            if (m_Health.CurrentHealth < 100 && isAttackMode >= 3)
            {
                // Each stage needs the one before it, so a big hit advances one stage per frame.
                // For example, health dropping from 1000 to 50 at stage 0 starts the attack, then
                // sets speed 5, 8 and 12 over the next frames. Only m_SimpleTurret is started and
                // sped up.
                speed = 12;
                if (isAttackMode == 3)
                {
                    isAttackMode++;
                    m_SimpleTurret.SetRotationSpeed(100);
                }
                    
            }
            else if (m_Health.CurrentHealth < 200 && isAttackMode >= 2)
            {
                speed = 8;
                if (isAttackMode == 2)
                {
                    isAttackMode++;
                    m_SimpleTurret.SetRotationSpeed(60);

                }

            }
            else if (m_Health.CurrentHealth < 500 && isAttackMode >= 1)
            {
                speed = 5;
                if (isAttackMode == 1)
                {
                    isAttackMode++;
                    m_SimpleTurret.SetRotationSpeed(40);

                }

            }
            else if (m_Health.CurrentHealth < 1000)
            {
                if (isAttackMode == 0)
                {
                    isAttackMode = 1;
                    m_SimpleTurret.AttackStart(SystemManager.Instance.m_Character.transform);

                }
            }




            // Until stage 2, speed keeps its inspector or default value of 1 unit per second.
            this.transform.position = Vector3.MoveTowards(this.transform.position, GotoPos.position, speed * Time.deltaTime);
            // Adds one degree of local yaw each frame, so the spin rate follows the frame rate.
            this.transform.localRotation = Quaternion.Euler(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y + 1, this.transform.localEulerAngles.z);
            float sqrDistance = (this.transform.position - GotoPos.position).sqrMagnitude;

            // A squared distance of 0.05 is about 0.22 units; a Fly arrival hovers there until the
            // next roll.
            if (sqrDistance < 0.05f)
            {
                //離陸からはフライモード
                if (isMoveMode == MoveMode.TakeOff)
                {
                    isMoveMode = MoveMode.Fly;
                }

                //着陸からはストップ
                if (isMoveMode == MoveMode.Landing)
                {
                    isMoveMode = MoveMode.Stop;

                }

            }

        }

    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed fall.
    /// </summary>
    public void RigidbodyON()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.None;
        m_Rigidbody.useGravity = true;
        m_Rigidbody.isKinematic = false;
    }

    //行動モードENUM
    enum MoveMode
    {
        /// <summary>
        /// The cast of Random.Range(0, 4) maps onto the first four members, so their order matters;
        /// None marks that no change is pending.
        /// </summary>
        Stop,//発着モード
        TakeOff,//離陸モード
        Fly,//飛行モード
        Landing,//着陸モード
        Die,//死亡
        None,

    }



}
