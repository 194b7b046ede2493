/*
 * Runs a character's daily schedule: an ordered array of NextMove entries, each with a time-of-day
 * window, a weekday mask and completion flags, filled from the inspector or, in Start, from a
 * sibling CharacterAI_Set. Each call to Next first decides whether the entry at NowState may be
 * left, then takes the first entry whose window and weekday match, copies its settings onto the
 * sibling CharacterAI and may teleport the character. SetComplete, Reset, CopyCompleted and
 * GetNowState manage the Complited and Skip flags and NowState for progress and save data. Times
 * turns a clock time into seconds since midnight, and Week matches a day index.
 */
using UnityEngine;
using UnityEngine.AI;
using Sirenix.OdinInspector;
using Opsive.ThirdPersonController;
using System.Linq;

[DisallowMultipleComponent]
public partial class CharacterAI_Time : MonoBehaviour {

    [Multiline]
    public string Setumei;

    /// <summary>
    /// Awake overwrites this with GetComponent, so a value set in the inspector is replaced by
    /// whatever CharacterAI sits on the same GameObject.
    /// </summary>
    [SerializeField] CharacterAI m_CharaAI;

    /// <summary>
    /// Order matters: Next scans from index 0 and takes the first eligible entry, so when two
    /// windows overlap the earlier entry wins.
    /// </summary>
    [SerializeField]
    [ListDrawerSettings(ShowIndexLabels = true, ShowItemCount = true)]
    private NextMove[] nextMove;

    //CharacterAI_Setを読み込む
    CharacterAI_Set m_CharacterAI_Set;

    /// <summary>
    /// Counts calls to Next; it only appears in log messages.
    /// </summary>
    int cnt = 0;

    //現在の行動リストナンバー
    public int NowState = -1;

    void Awake() {
        // Awake runs before Start and before any Next call, and Next returns false while this
        // lookup finds nothing.
        m_CharaAI = GetComponent<CharacterAI>();
        m_CharacterAI_Set = GetComponent<CharacterAI_Set>();
    }

    void Start() {
        if (m_CharacterAI_Set != null) {
            // When a CharacterAI_Set is present, its list replaces the inspector array completely.
            nextMove = m_CharacterAI_Set.GetNextMove();
        }
    }

    public NextMove[] GetNextMove() {
        return nextMove;
    }

    public int GetNextMoveCnt() {
        // Number of schedule entries; valid values for NowState are 0 to this minus one.
        return nextMove.GetLength(0);
    }

    public void SetNextMove(NextMove[] nextMoves) {
        nextMove = nextMoves;
    }
    public void SetAddNextMove(NextMove[] nextMoves) {

        // Appends the new entries after the existing ones in a new array, so existing indices and
        // NowState stay valid.
        nextMove = nextMove.Concat(nextMoves).ToArray<NextMove>();
    }

    /// <summary>
    /// 次の行動に入る
    /// </summary>
    /// <param name="CompleteSkip">完了強制スキップ</param>
    public bool Next(bool CompleteSkip) {

        // Counted before the guards, so calls that return early are counted too.
        cnt++;

        if (m_CharaAI == null) {
            return false;
        }

        // Seconds since midnight, compared against Times.Getfloat of each entry's window.
        var timenow = SystemManager.Instance.GameTime;
        var week = SystemManager.Instance.week;

        if (nextMove == null || nextMove.GetLength(0) <= 0) {
            return false;
        }
        // NowState can point past the end after SetNextMove installs a shorter array; nothing
        // changes until NowState is reset.
        if (nextMove.GetLength(0) - 1 < NowState) {
            Debug.Log(name + " " + cnt + "NowState Over length=" + nextMove.GetLength(0) + " nowstate " + NowState);
            return false;
        }
        Debug.Log(name + " " + cnt + " NowState" + NowState + " 次の行動チェック 強制スキップ" + CompleteSkip);
        //完了必須行動なのに完了してない。スキップじゃなかったら
        if (NowState >= 0) {
            // First gate: a completion-required entry that is not yet complete and is still inside
            // its window, with both ends inclusive and the weekday not checked. A forced skip
            // marks it Skip so the loop below passes over it from now on; otherwise the character
            // stays on it.
            if (nextMove[NowState].CompliteNext && !nextMove[NowState].Complited && nextMove[NowState].BeginTimes.Getfloat() <= timenow && nextMove[NowState].EndTimes.Getfloat() >= timenow) {
                if (CompleteSkip) {
                    nextMove[NowState].Skip = true;
                    Debug.Log(name + " " + cnt + " NextMove" + NowState + " 完了必須なのにまだ終わってないけどスキップ  CompleteSkip=" + CompleteSkip + " Skip=" + nextMove[NowState].Skip);
                } else {
                    Debug.Log(name + " " + cnt + " NextMove" + NowState + " 時間内のままなのでそのまま  CompleteSkip=" + CompleteSkip + " Skip=" + nextMove[NowState].Skip + " NowState=" + NowState);
                    return false;
                }
            }
            //時間になってない場合。スキップしてる
            if (!CompleteSkip && !nextMove[NowState].CompliteNext && nextMove[NowState].BeginTimes.Getfloat() <= timenow && nextMove[NowState].EndTimes.Getfloat() > timenow) {

                // Second gate: an entry that does not require completion keeps the character while
                // now lies in [Begin, End), with the end exclusive here, unless a skip is forced.
                // The weekday result is only logged, not tested.
                Debug.Log(name + " " + cnt + " NextMove" + NowState + " まだ次の時間になってない nextMove[NowState] .CompliteNext" + nextMove[NowState].CompliteNext + " BeginTimes" + nextMove[NowState].BeginTimes.Getfloat() + " now" + timenow + " nextMove[NowState].EndTimes.Getfloat()" + nextMove[NowState].EndTimes.Getfloat() + " week=" + nextMove[NowState].week.WeekHit(week));
                return false;

            }
            //DontSkip設定で、スキップをしてなくて、行動が完了してない
            if (nextMove[NowState].DontSkip && !CompleteSkip && !nextMove[NowState].Complited) {
                // Third gate: a DontSkip entry holds the character until SetComplete marks it
                // done, whatever the clock says, unless a skip is forced.
                Debug.Log(name + " " + cnt + " NextMove" + NowState + " DontSkip設定：まだ行動が終わってない。終わらなければそのまま nextMove[NowState] .CompliteNext" + nextMove[NowState].CompliteNext + " BeginTimes" + nextMove[NowState].BeginTimes.Getfloat() + " now" + timenow + " nextMove[NowState].EndTimes.Getfloat()" + nextMove[NowState].EndTimes.Getfloat() );
                return false;

            }
        }

        // The first entry that passes every filter and is not the current state becomes the new
        // state; if none does, NowState is unchanged and false is returned.
        for (int i = 0; i < nextMove.GetLength(0) ; i++) {


            //スキップ行動なので、何もしないで、入る部屋を決める。
            if (nextMove[i].Skip) {

                //強制的に部屋指定
                foreach (CharacterAI.Room value in System.Enum.GetValues(typeof(CharacterAI.Room))) {
                    // Assigns the room whose enum name appears in the title; when several names
                    // match, the one later in enum order wins, and skipped entries set the room on
                    // every call.
                    if (nextMove[i] .title.IndexOf(value.ToString()) >=0) {
                        m_CharaAI.isRoom = value;
                    }
                }

                continue;
            }


            //時間ではない、または曜日ではない
            if ((nextMove[i].BeginTimes.Getfloat() > timenow || nextMove[i].EndTimes.Getfloat() <= timenow) || !nextMove[i].week.WeekHit(week)) {
                // The window is half-open: Begin 9:00:00 (32400) and End 10:00:00 (36000) accept
                // 32400 up to 35999, so at 36000 the entry is no longer eligible.
                continue;
            }

            if (nextMove[i].Complited) {
                continue;
            }

            // When the current state itself is eligible it is not re-applied, and the scan
            // continues to later entries.
            if (NowState != i) {
                Debug.Log(name + " " + cnt + " NowState" + NowState + "！次の行動セット！ NextMove =" + i + " " + nextMove[i].title + "  CompleteSkip " + CompleteSkip);
                // Marks the running entry for the inspector and clears the mark on the previous
                // one.
                nextMove[i].Run_______________________ = true;
                if (NowState >= 0) {
                    nextMove[NowState].Run_______________________ = false;
                }
                m_CharaAI.AItitle = nextMove[i].title;
                m_CharaAI.isPurposeMode = nextMove[i].Purpose;
                m_CharaAI.ChangeMoveMode( nextMove[i].MoveMode);
                m_CharaAI.nextPurposeMode = nextMove[i].nextPurpose;
                m_CharaAI.nextMoveMode = nextMove[i].nextMoveMode;
                m_CharaAI.isActionMode = nextMove[i].actionMode;
                m_CharaAI.nextActionMode = nextMove[i].nextActionMode;

                //目的地に急いでいかなければならない場合
                if (nextMove[i].Agent_Target != null) {
                    // Targets, defend settings and patrol points are only replaced when the entry
                    // provides one, so a null keeps the value from the previous entry.
                    m_CharaAI.Agent_Target = nextMove[i].Agent_Target;
                }

                if (nextMove[i].nextTarget != null) {
                    m_CharaAI.nextTarget = nextMove[i].nextTarget;
                }


                //進む速度は0で止まる
                m_CharaAI.Speed = nextMove[i].Speed;

                //守る相手が人間かどうか
                m_CharaAI.DefendHuman = nextMove[i].DefendHuman;
                //守るCharacterがいる場合
                if (nextMove[i].DefendCharacter  != null) {
                    m_CharaAI.DefendCharacter = nextMove[i].DefendCharacter;
                }
                //守るべきポイントを今いるところからだったらする
                if (nextMove[i].DefendPoint != null) {
                    m_CharaAI.DefendPoint = nextMove[i].DefendPoint;
                }
                //ルーティンしていくかどうか
                m_CharaAI.Patrol = nextMove[i].Patrol;
                //ルーティンをループやランダムにするかどうか
                m_CharaAI.PatrolLoop = nextMove[i].PatrolLoop;
                m_CharaAI.isPatrolMode= nextMove[i].patrolMode;
                //ルーティンポイントのリスト
                if (nextMove[i].PatrolPoint != null) {
                    m_CharaAI.PatrolPoint = nextMove[i].PatrolPoint;
                }

                //ルーティンポイントで停止する時間
                m_CharaAI.PatrolWait = nextMove[i].PatrolWait;

                //着席AIの場合登録する
                m_CharaAI.SitEventObj = nextMove[i].SitEventObj;

                //Sleepがセットされてあったら登録する
                m_CharaAI.SleepEventObj = nextMove[i].SleepEventObj;
          
                //会話があったら変更
                if (nextMove[i].Chatstrs.GetLength(0) > 0) {
                    // Chat lines are only replaced when the entry has at least one, so an empty
                    // array keeps the previous lines.
                    m_CharaAI.chatstr = nextMove[i].Chatstrs;
                    m_CharaAI.ChatCnt = 0;
                    m_CharaAI.chatDistance = nextMove[i].chatDistance;
                }

                m_CharaAI.GameObjects = nextMove[i].GameObjects;

                //必ずPatrolの場所からスタートさせる。
                m_CharaAI.ResetPatrol();

                //会話している場合があるので、戻しておく
                m_CharaAI.ChatCnt = 0;

                //独立した開始場所があったらそこに強制転送する
                bool movedToStart = false;
                if (nextMove[i].StartPoint != null) {
                    // A squared distance above 1 means the character is more than one unit from
                    // the start point; e.g. an offset of (0.8, 0, 0.8) gives 1.28, so it is moved.
                    if ((transform.position - nextMove[i].StartPoint.position).sqrMagnitude > 1.0f) {
                        transform.SetPositionAndRotation(nextMove[i].StartPoint.position, nextMove[i].StartPoint.rotation);
                        Debug.Log(name + " " + cnt + "StartPointがあるから現在位置を強制的に飛ばす ");
                        movedToStart = true;
                    }
                }

                //スキップは場所を飛ばす
                if (!movedToStart && CompleteSkip) {
                    // A forced skip moves the character only when the StartPoint jump above did
                    // not happen.
                    Debug.Log(name + " " + cnt + "CompleteSkip 場所移動判定 Patrol=" + m_CharaAI.Patrol + " ");

                    //強制スキップの時、座ってる椅子だけ残す

                    m_CharaAI.SitDisableColFlag = false;


                    //Patrolの行動も含めてだったら

                    if (m_CharaAI.Patrol && m_CharaAI.PatrolPoint != null && m_CharaAI.PatrolPoint.GetLength(0) > 0 && m_CharaAI.PatrolPoint[0] != null) {
                        Debug.Log(name + " " + cnt + "CompleteSkipがありPatrolPointがあるから現在位置を強制的に飛ばす " + m_CharaAI.PatrolPoint[0].name + " ");

                        transform.SetPositionAndRotation(m_CharaAI.PatrolPoint[0].position, m_CharaAI.PatrolPoint[0].rotation);

                        // With updatePosition off and nextPosition set to the new transform
                        // position, the NavMeshAgent's simulated position follows the teleport
                        // instead of moving the transform, and zero velocity drops any leftover
                        // motion.
                        var agent = GetComponent<NavMeshAgent>();
                        agent.updatePosition = false;
                        agent.nextPosition = transform.position;
                        agent.velocity = Vector3.zero;

                    } 
                    //Patrolがない＆Actionしかなかった場合、次に着席AIだったら、着席アイテムの場所に飛ばしてあげる。
                    else if (m_CharaAI.isMoveMode == global::CharacterAI.MoveMode.Action) {

                        // Walks backwards through earlier entries; the nearest one whose title
                        // contains Sit, or that has patrol points, decides where to jump, and the
                        // search stops there.
                        for (int prevIndex = i - 1 ; prevIndex >= 0; prevIndex--) {

                            //座る系の場合。予測でSearchするとどこにでも座るので
                            if (nextMove[prevIndex].title.IndexOf("Sit") >= 0) {

                                //別途サーチなどで設定されている場合。
                                if (m_CharaAI.m_SittingSeat != null && !m_CharaAI.m_Sit.IsActive) {
                                    // Only sits when a seat was already chosen and the sit ability
                                    // is not running; a Sit entry ends the search even when no
                                    // seat is set.
                                    transform.position = m_CharaAI.m_SittingSeat.transform.position;
                                    m_CharaAI.m_Sit.StartAbility();
                                    Debug.Log("CompleteSkip Actionしかなかった&Sitが直前にあるので飛ばす SkipPoint transform " + m_CharaAI.m_SittingSeat.name + " name=" + name);
                                }

                                Debug.Log("CompleteSkip Actionしかなかった&SitActionなので飛ばす SkipPoint transform  name=" + name);
                                break;
                            }

                            // Jumps to the last patrol point of the nearest earlier patrol entry,
                            // i.e. where that route would have ended; a null last point leaves the
                            // search going.
                            if (nextMove[prevIndex].Patrol && nextMove[prevIndex].PatrolPoint.GetLength(0) > 0) {

                                Transform skipPoint = nextMove[prevIndex].PatrolPoint[nextMove[prevIndex].PatrolPoint.GetLength(0) - 1];

                                if (skipPoint != null) {

                                    Vector3 aftemove = nextMove[prevIndex].PatrolPoint[nextMove[prevIndex].PatrolPoint.GetLength(0) - 1].position;
                                    Quaternion aftemoveRotation = nextMove[prevIndex].PatrolPoint[nextMove[prevIndex].PatrolPoint.GetLength(0) - 1].rotation;

                                    transform.SetPositionAndRotation(aftemove, aftemoveRotation);

                                    var agent = GetComponent<NavMeshAgent>();
                                    agent.updatePosition = false;
                                    agent.nextPosition = transform.position;
                                    agent.velocity = Vector3.zero;
                                    Debug.Log("CompleteSkip Actionしかなかったのでポイントを探して最後に飛ばす(座る場合を除く) SkipPoint transform " + skipPoint.name + " pos =" + skipPoint.position + " name=" + name);
                                    break;

                                }
                            }
                        }
                    }

                    //強制移動をさせられると起こるので、ロボットの関節をリセットする
                    m_CharaAI.ResetCloth();
                }

                //CompleteSkip_Talkがある場合は会話から強制的に終わらせる
                m_CharaAI.WillDestroyObjReset();

                //強制的に起こしておかないと起きなくなる場合がある
                var character= GetComponent<RigidbodyCharacterController>();
                // Called on every state change, skipped or not.
                character.TryStopGenericAnime();

                // NowState is updated only after all settings are applied, so the earlier code
                // still reads the previous state's index.
                NowState = i;
                return true;
            }
        }




        return false;
    }

    public Transform[] GetPatrolPoint(int pi) {

        // No range check: pi must be between 0 and the entry count minus one.
        return nextMove[pi].PatrolPoint;
    }

    /// <summary>
    /// この行動はもう終えているというフラグを入れる。ただしこの行動が始まってないとダメ。時間になってる場合。
    /// または、次の行動に入ったとき
    /// </summary>
    public void SetComplete() {


        // With no current state, the last completed entry is taken as current, as GetNowState
        // computes it.
        if (NowState == -1) {
            NowState = GetNowState();
            if (NowState == -1) {
                Debug.LogError(name + " AI SetCompliteなのにnowStateが-1");
            }
        }

        //時間帯指定されてない。Playerと行動時間が同じなどの場合
        if (nextMove == null || nextMove.GetLength(0) <= 0) {
            return;
        }

        // Marks the current entry done, which releases the completion and DontSkip gates in Next
        // and excludes it from selection until Reset.
        nextMove[NowState].Complited = true;
    }

    /// <summary>
    /// すべての時間を一括で設定する。すでに終了していたら実行されないので注意。
    /// 製品版でスケジューラー使う場合に使用する
    /// </summary>
    public void SetTime(Times BeginTime, Times EndTime) {
        //違うメモリを見ないと親が同じだとコピーしてしまう
        Times Begin = new Times(BeginTime.Hour, BeginTime.Minute, BeginTime.Second);
        // After the loop every entry references these same two Times objects, so changing a field
        // of one entry's window changes all of them; SetTimeNextMove gives a single entry its own
        // copies.
        Times End = new Times(EndTime.Hour, EndTime.Minute, EndTime.Second);

        for (int i = 0; i < nextMove.GetLength(0); i++) {
         
            nextMove[i].BeginTimes = Begin;
            nextMove[i].EndTimes = End;
        }
    }

    /// <summary>
    /// 製品版でセーブするときComplete＋NowStateを直前でコピーするため。
    /// For SaveData
    /// </summary>
    public void CopyCompleted(CharacterAI_Time.NextMove[] nm) {

        // Copies only the Complited flags by index; if the source array is longer than the
        // schedule, the copy stops with an error after the entries that fit.
        for (int i = 0; i < nm.GetLength(0); i++) {
            if (nextMove.GetLength(0) <= i) {
                Debug.LogError("AItime nextMove Copy Failed!");
                break;
            }
            nextMove[i].Complited = nm[i].Complited;
        }
    }

    /// <summary>
    /// Complete＋Nowstate Complited一括で登録し、復帰するため。(セーブデータ読み込み時)）
    /// For SaveData
    /// </summary>
    public int GetNowState() {

        // Returns the index of the last completed entry, or 0 when none is completed or there is
        // no schedule; e.g. Complited flags true, true, false give 1.
        int nowStateNo = 0;

        //行動が１つでも登録される。
        if(nextMove == null) {
            return nowStateNo;
        }

        //AIに設定された行動がすべて0:00:00-0:00:00の場合はSetCompliteで登録した分のみしか動かないのでtimer＋１：１０分の行動だけしか
        for (int i = 0; i < nextMove.GetLength(0); i++) {
            if (nextMove.GetLength(0) < i) {
                return -1;
            }
            //先に終わってるかどうか参照する
            if (nextMove[i].Complited) {
                //終わっているNowState
                nowStateNo = i;
            }
        }
        return nowStateNo;

    }

    public string GetAITitle(int ti) {
        // No range check: ti must be a valid schedule index.
        return nextMove[ti].title;
    }

    /// <summary>
    /// 指定した行動の時間を設定する。すでに終了していたら実行されないので注意。
    /// </summary>
    public void SetTimeNextMove(int State,Times BeginTime, Times EndTime) {
        //違うメモリを見ないと親が同じだとコピーしてしまう
        Times Begin = new Times(BeginTime.Hour, BeginTime.Minute, BeginTime.Second);
        Times End = new Times(EndTime.Hour, EndTime.Minute, EndTime.Second);

        // Fresh Times objects, so this entry no longer shares its window with entries that
        // received the same objects from SetTime.
        nextMove[State].BeginTimes = Begin;
        nextMove[State].EndTimes = End;

    }

    /// <summary>
    /// Clears completion and skip flags and the current state; the Run marker is left as it is.
    /// </summary>
    public void Reset() {
        for (int i = 0; i < nextMove.GetLength(0); i++) {
            nextMove[i].Complited = false;
            nextMove[i].Skip = false;
        }
        NowState = -1;
    }

    /// <summary>
    /// キャラクターを増やすので、コピーする。SceneControllerCtr内でする
    /// </summary>
    public CharacterAI_Time Clone() {

        // MemberwiseClone is a shallow copy: the clone references the same nextMove array and
        // entries, so completion flags set through one instance are seen by the other unless a new
        // array is given with SetNextMove.
        return (CharacterAI_Time)MemberwiseClone();

    }
    [System.Serializable]
    public partial class NextMove {
        /// <summary>
        /// Set by Next on the entry it switched to, cleared on the one it left.
        /// </summary>
        [Sirenix.OdinInspector.GUIColor(0f, 1f, 1f)]
        public bool Run_______________________;
        /// <summary>
        /// Set by Next when a forced skip leaves a completion-required entry; skipped entries only
        /// update the room until Reset clears this.
        /// </summary>
        public bool Skip;
        public bool Complited;
        /// <summary>
        /// When set, Next keeps this entry until it is completed, even after its window ends,
        /// unless a skip is forced.
        /// </summary>
        public bool DontSkip;
        //途中で残りの行動をスキップして次から行動を開始するTransform
        public Transform StartPoint;

        public Week week;
        public Times BeginTimes;
        public Times EndTimes;

        float BeginTime;
        float EndTime;

        [Sirenix.OdinInspector.GUIColor(1f, 0.5f, 0.8f)]
        public string title = string.Empty;
        /// <summary>
        /// When set, Next will not leave this entry while it is incomplete and inside its window,
        /// unless a skip is forced.
        /// </summary>
        public bool CompliteNext = true;
        public CharacterAI.PurposeMode Purpose = CharacterAI.PurposeMode.Patroller;
        public CharacterAI.MoveMode MoveMode = CharacterAI.MoveMode.Goto;

        public CharacterAI.PurposeMode nextPurpose = CharacterAI.PurposeMode.None;
        public CharacterAI.MoveMode nextMoveMode;
        
        public CharacterAI.ActionMode actionMode = CharacterAI.ActionMode.None;
        public CharacterAI.ActionMode nextActionMode = CharacterAI.ActionMode.None;

        //着席AIの場合、着席の終了時間イベント
        public SitObject SitEventObj;
        public SleepObject SleepEventObj;

        //一番近くにいる人を最優先目的にしてサきで行かなければいけない場合。
        public Transform Agent_Target;

        //Agentで行く直前に採用されるTarget
        public Transform nextTarget;

        //守る物が相手かどうか。&Targetで設定されいたら守る物が相手とかに強制変更する
        public bool DefendHuman;
        //Defendするポイント。なくても一時的にそこにいて定常パターンに入る
        public Transform DefendPoint;

        /// <summary>
        /// Copied to CharacterAI.Speed; 0 stops the character.
        /// </summary>
        public float Speed = 0.5f;

        public bool Patrol;
        //Loopにするかランダムにするか
        public bool PatrolLoop;
        public CharacterAI.PatrolMode patrolMode;
        public Transform[] PatrolPoint;
        //次のポイントへ以降する前に何秒停止するか
        public float PatrolWait;

        public string[] Chatstrs;
        /// <summary>
        /// Copied to CharacterAI.chatDistance only when Chatstrs is non-empty.
        /// </summary>
        public float chatDistance = 4.0f; //会話文字を表示するまでの距離

        /// <summary>
        /// Copies settings but not the Complited and Run flags or the time window. PatrolPoint gets
        /// its own array, while Chatstrs, week and the object references stay shared with the
        /// source.
        /// </summary>
        public void DeepCopy(NextMove nm) {
            title = nm.title;
            StartPoint = nm.StartPoint;
            Skip = nm.Skip;
            CompliteNext = nm.CompliteNext;
            DontSkip = nm.DontSkip;
            Purpose = nm.Purpose;
            MoveMode = nm.MoveMode;
            nextPurpose = nm.nextPurpose;
            nextMoveMode = nm.nextMoveMode;
            actionMode = nm.actionMode;
            nextActionMode = nm.nextActionMode;
            Agent_Target = nm.Agent_Target;
            nextTarget = nm.nextTarget;
            Speed = nm.Speed;
            DefendHuman = nm.DefendHuman;
            DefendCharacter = nm.DefendCharacter;
            DefendPoint = nm.DefendPoint;
            Patrol = nm.Patrol;
            patrolMode = nm.patrolMode;
            PatrolLoop = nm.PatrolLoop;
            PatrolPoint = new Transform[nm.PatrolPoint.GetLength(0)];
            for (int i = 0; i < PatrolPoint.GetLength(0); i++) {
                PatrolPoint[i] = nm.PatrolPoint[i];
            }
            PatrolWait = nm.PatrolWait;
            SitEventObj = nm.SitEventObj;
            SleepEventObj = nm.SleepEventObj;
            Chatstrs = nm.Chatstrs;
            chatDistance = nm.chatDistance;
            GameObjects = nm.GameObjects;
            week = nm.week;
        }
    }
    [System.Serializable]
    public class Week {
        /// <summary>
        /// By default the entry runs Monday to Saturday and not on Sunday.
        /// </summary>
        public bool Sun = false; //日
        public bool Mon = true; //月
        public bool Tue = true; //火
        public bool Wed = true; //水
        public bool Thu = true; //木
        public bool Fri = true; //金
        public bool Sat = true; //土

        /// <summary>
        /// Day index 0 is Sunday through 6 Saturday; any other value matches no day and returns
        /// false.
        /// </summary>
        public bool WeekHit(int wk) {
            if (
                (wk == 0 && Sun) ||
                (wk == 1 && Mon) ||
                (wk == 2 && Tue) ||
                (wk == 3 && Wed) ||
                (wk == 4 && Thu) ||
                (wk == 5 && Fri) ||
                (wk == 6 && Sat)

                ) {
                return true;
            }
            return false;
        }
    }
    [System.Serializable, InlineProperty(LabelWidth = 12)]
    public class Times {
        [HorizontalGroup("groupA", 50), HideLabel]        
        public int Hour;

        [HorizontalGroup("groupA", 50), HideLabel]        
        public int Minute;

        [HorizontalGroup("groupA", 50), HideLabel]        
        public int Second;

        /// <summary>
        /// Values are stored as given; nothing limits them to clock ranges.
        /// </summary>
        public Times(int mHour, int mMinute, int mSecond) {
            Hour = mHour;
            Minute = mMinute;
            Second = mSecond;
        }
        public float Getfloat() {
            // Seconds since midnight, e.g. 9:30:15 gives 32400 + 1800 + 15 = 34215; an
            // out-of-range field such as Minute 90 simply adds 5400.
            return (Hour * 60 * 60) + (Minute * 60) + (Second);
        }
    }
}
