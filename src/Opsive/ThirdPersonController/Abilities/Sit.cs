/*
 * Lets a character take a seat, found either by a short forward raycast (player only) or handed in
 * through SetSitObject, and holds it there until directional input stands it up. CanStartAbility
 * picks the SitObject. AbilityStarted turns off IK, gravity and collision with the seat, reserves
 * a slot number, and walks or snaps the character to the seat point. InPosition then sets the
 * mount state, parents the character to the seat, and after a delay sets isSat. While the ability
 * is active, UpdateMovement pins the character to the reserved slot every frame and
 * GetDestinationState picks the pose from SitObject flags; AbilityStopped undoes each change and
 * frees the slot.
 */
using Opsive.ThirdPersonController.Abilities.Doors;
using UnityEngine;
namespace Opsive.ThirdPersonController.Abilities
{
    public class Sit : Ability
    {
        /// <summary>
        /// If this is left empty in the Inspector, Awake fills it with the layer named Sit; it is
        /// the only layer the player's seat raycast can hit.
        /// </summary>
        [Tooltip("キャラが座れるレイヤー The layers that can be sit")]
        [SerializeField] protected LayerMask m_SitLayer;
        /// <summary>
        /// Passed to SitObject.GetSitPosition so each body type gets its own seat point, and read
        /// by the Sleep ability through GetHeight to choose a bed point the same way.
        /// </summary>
        public enum CharacterHeightTypeID { Big1, Big2, Middle1, Middle2, Middle3, Small1, Small2, CatButler}    //キャラの種族
        public enum SitTypeID { Chair, Zabuton, SankakuMokuba, DrivePassengerSeat }                                 //キャラが座る椅子の種類
        [SerializeField] private SitTypeID SitType;                                                                 //キャラが座る椅子の選択
        private enum RideID { None, Mount, Ride, Dismount };                                                        //マウンティングの状態
        /// <summary>
        /// Stays None until InPosition sets Mount, and while it is None, GetDestinationState
        /// returns no state, so the seated pose does not play while the character is still walking
        /// to the seat.
        /// </summary>
        private RideID m_RideID;                                                                                    //キャラクターのマウンティングの選択
        private RaycastHit m_RaycastHit;                                          
        /// <summary>
        /// The seat in use, set by the raycast in CanStartAbility or by SetSitObject; nearly every
        /// later step reads its flags, so it must stay set until AbilityStopped has finished.
        /// </summary>
        public SitObject m_SitObject;
        /// <summary>
        /// A seat handed in from outside through SetSitObject; while it is set, CanStartAbility
        /// skips every check and uses it, and AbilityStopped clears it so the next start goes back
        /// to the raycast.
        /// </summary>
        private SitObject m_SitEventObject;
        private Rigidbody m_Rigidbody;                               //キャラクターのRigidbody
        private Collider[] m_Colliders;                              //キャラクターのコライダー
        private CharacterStatus m_CharacterStatus;                   //キャラクターステータス
        private Fall m_Fall;                                         //落ちるアビリティ
        private CharacterIK m_CharacterIK;                           //IKを制御しているコンポーネント
        /// <summary>
        /// Records whether IK was on before the ability turned it off, so AbilityStopped turns it
        /// back on only in that case.
        /// </summary>
        private bool CIK_ON;                                         //IKコンポーネントの有効判定
        /// <summary>
        /// Used as the length of the player's forward seat raycast.
        /// </summary>
        [Tooltip("キャラクターがマウントを開始できるRideableObjectからの距離 The distance away from the RideableObject that the character can start to mount")]
        [SerializeField] protected float m_MountDistance = 2f;
        [Tooltip("キャラがRideableObjectにマウントできる最大角度 The maximum angle that the character can mount onto the RideableObject")]
        [SerializeField] protected float m_MaxMountAngle = 120f;
        /// <summary>
        /// Passed as the speed to MoveToTarget when the seat is not MoveInstant.
        /// </summary>
        [SerializeField]
        [Tooltip("スタートクライミング位置に移動する正規化された速度" +
        "The normalized speed to move to the start climbing position")]
        public float m_MinMoveToTargetSpeed = 0.5f;
        [SerializeField]private CharacterHeightTypeID CharacterHeightType = CharacterHeightTypeID.Middle1;    //キャラクターの種族を判定して座る位置を調整する
        /// <summary>
        /// Copied from the seat in AbilityStarted; when false, the Fall ability is disabled for the
        /// whole sit, re-enabled on stop, and the animator is left running on stop.
        /// </summary>
        private bool FallON = true;     //このオブジェクトはFallを適用するか判定するフラグ
        /// <summary>
        /// Slot number reserved on the seat by GetSittingNum, with -1 meaning none; UpdateMovement
        /// and ParentSet_SitPosition use it to find this character's seat point, and AbilityStopped
        /// hands it back through ResetSittingNum.
        /// </summary>
        public int Sitting = -1;
        /// <summary>
        /// Set in InPosition and cleared in AbilityStopped; the delayed isSat callbacks check it,
        /// so a stop during the delay does not mark the character as seated.
        /// </summary>
        private bool SatOnFlag = false;
        /// <summary>
        /// Move lets directional input end the ability only once this is true, so the character
        /// cannot stand up while it is still settling onto the seat.
        /// </summary>
        public  bool isSat;
        Transform ParentBU;
        private Collider[] m_OffColliders;                           //座る時にオフにしたコライダー
        private Fly m_Fly;                                         //Flyの状態判定用
        private GenericAction m_GenericAction;

        /// <summary>
        /// Caches the sibling components used later; m_Colliders is gathered once here, so
        /// colliders added to the character afterwards are not covered by the ignore-collision
        /// loop.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Colliders = GetComponentsInChildren<Collider>();     //キャラクターの全コライダーを取得
            m_Fall = GetComponent<Fall>();
            m_GenericAction = GetComponent<GenericAction>();
            // A zero mask means none was set; NameToLayer gives the layer index and shifting 1 by
            // it makes the mask bit, so index 9 would give 512.
            if (m_SitLayer.value == 0)
            {
                m_SitLayer = 1 << LayerMask.NameToLayer("Sit");
            }
            m_CharacterIK = GetComponent<CharacterIK>();//Characterは存在しないので、代わりにIKで代用
            m_CharacterStatus = GetComponent<CharacterStatus>();
            m_Fly = GetComponent<Fly>();
        }
        protected override void Start()
        {
            base.Start();
        }
        /// <summary>
        /// Can the ability be started?
        /// </summary>
        /// <returns>True if the ability can be started.</returns>
        public override bool CanStartAbility()
        {
            // A seat supplied from outside bypasses every check, including enabled and Fly, so it
            // can seat the character even while this ability is disabled.
            if(m_SitEventObject == null)
            {
                if (enabled == false)
                {
                    return false;
                }
                if ((m_Fly != null) && (m_Fly.IsActive))
                {
                    return false;
                }
            //プレイヤーが使用するための条件
                if (tag == "Player")
                {
                    // Casts from 0.1 units above the feet straight ahead for m_MountDistance,
                    // against the sit layers only and ignoring triggers; characters not tagged
                    // Player never reach this, so they start only through SetSitObject.
                    if (Physics.Raycast(m_Transform.position + m_Transform.up * 0.1f, m_Transform.forward, out m_RaycastHit, m_MountDistance, m_SitLayer.value, QueryTriggerInteraction.Ignore))
                    {
                        // The assignment keeps the hit's SitObject in m_SitObject even when CanSit
                        // refuses, but the start is then denied by falling through to false.
                        if (((m_SitObject = m_RaycastHit.transform.GetComponent<SitObject>()) != null) && (m_SitObject.CanSit()))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                //タイムラインから椅子を取得
                m_SitObject = m_SitEventObject;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The ability has started.
        /// </summary>
        protected override void AbilityStarted()
        {
            //IKアニメーションをオフにする
            if (m_CharacterIK != null)
            {
                CIK_ON = m_CharacterIK.enabled;
                m_CharacterIK.enabled = false;
            }
            m_RideID = RideID.None;                     //IDの初期化(None)
            // With gravity off and root motion forced, UpdateMovement can place the character
            // exactly on the seat point without it sinking or drifting.
            m_Rigidbody.useGravity = false;             //重力をオフにする
            m_Controller.ForceRootMotion = true;        //ルートモーションを有効にする
            base.AbilityStarted();                      //self
            //他のアビリティの停止
            if (m_Fall.IsActive == true)
            {
                m_Fall.StopAbility();       //自分が落ちてる状態の場合、Fallアビリティをオフにする
            }
            //sitアニメーションを開始できるようにする
            if (!m_Animator.enabled)
            {
                // The animator has to run for the seat pose to play, so it is turned on here if it
                // was off.
                m_Animator.enabled = true;  //自分のアニメーターをオンにする
            }
            // キャラクターと Sit.csの対象オブジェクトが衝突しないように、
            // Sit.csの対象オブジェクトの全子オブジェクトを取得し、ループして衝突を無効にする
            Collider[] sustance_colliders = m_SitObject.GetComponentsInChildren<Collider>();
            // Every enabled seat collider is paired with every enabled, active character collider;
            // a seat with 3 colliders and a character with 4 makes 12 IgnoreCollision calls.
            for (int j = 0; j < sustance_colliders.Length; j++)
            {
                if (sustance_colliders[j].enabled)
                {
                    // Sit.csの対象オブジェクトの個々のコライダーとキャラクター側全体のコライダーで衝突を無効にする
                    for (int i = 0; i < m_Colliders.Length; i++)
                    {
                        if (m_Colliders[i].enabled && m_Colliders[i].gameObject.activeSelf)
                        {
                            LayerManager.IgnoreCollision(sustance_colliders[j], m_Colliders[i]);
                        }
                    }
                }
            }
            //イベント実行中に正座すると当たり判定が出来て進まなくなるので、当たり判定を無くすための処理
            if (!m_SitObject.ColliderON)
            {
                // When the seat asks for no collision, the capsule and every collider under the
                // character are switched off, not just the seat pairs; AbilityStopped switches
                // the capsule and the colliders that were on back on.
                m_Controller.CapsuleCollider.enabled = false;
                m_OffColliders = System.Array.FindAll(GetComponentsInChildren<Collider>(), c => c.enabled);
                foreach (Collider col in m_OffColliders)
                {
                    col.enabled = false;
                }
            }
            //キャラが座る位置を確定する
            Transform target = m_SitObject.GetSitPosition(CharacterHeightType, true, 0);
            Sitting = m_SitObject.GetSittingNum();          //誰が座ったか取得する
            Debug.Log("Sit begin Sitting=" + Sitting + name);           //正座した人の番号をログで出す
        //座る位置に移動
            if (m_SitObject.MoveInstant == false)
            {
                // MoveToTarget calls InPosition on arrival, and the instant branch snaps the
                // character and calls it at once, so the mount state is set either way.
                MoveToTarget(target.position, target.rotation, m_MinMoveToTargetSpeed, InPosition);
            }
            //指定した位置にワープ
            else 
            { 
                m_Controller.SetPosition(target.position);
                m_Controller.SetRotation(target.rotation);
                InPosition();
            }
            FallON = m_SitObject.FallON;
            //アニメーションを差し替えたジェネリックアクションの実行
            if ((m_SitObject.ActionType != GenericAction.Type.None) && (m_GenericAction != null))
            {
                // Makes the seat's own action type the one the GenericAction ability plays, and
                // StopOnSitEnd tells AbilityStopped to stop that action as well.
                m_GenericAction.type = m_SitObject.ActionType;
                m_GenericAction.StopOnSitEnd = true;
            }
            // sitアニメ実行中物理演算で回転しないように固定する
            if (m_SitObject.Freeze)
            {
                // Freezing all axes keeps physics from turning or pushing the character while the
                // pose plays.
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }
            //特定環境下で落ちるのを防ごうと思ったが、座るが無効になっていたので保険として挿入 6/16
            if(FallON == false) { m_Fall.enabled = false; }
        //自分に向かって攻撃する敵の警戒をやめる
            for (int i = 0; i < m_CharacterStatus.GetDefenderCharaNum(); ++i)
            {
                //攻撃の警戒をしない
                CharacterAI CharacterAI = m_CharacterStatus.DefenderChara[i].GetComponent<CharacterAI>();
                // isDefendCharaSit is set on every defender, near or far, and AbilityStopped
                // clears it on all of them.
                CharacterAI.isDefendCharaSit = true;
                //近い敵をキャラがいる位置に誘き寄せて座らせる
                if (m_SitObject.SitNearDefender)
                {  
                    Debug.Log("Defender Sit 1 " + name);
                    var defender = m_CharacterStatus.DefenderChara[i];
                    // The squared distance avoids a square root; 20 squared units is about 4.47
                    // units, so a defender 4 units away (16) joins, while one 5 units away (25)
                    // does not.
                    if ((defender.transform.position - transform.position).sqrMagnitude < 20f)
                    {
                        Debug.Log("Defender Sit 2 " + name);
                        var SitDefender = defender.GetComponent<Sit>();
                        // The check is repeated for each defender, after any earlier defenders
                        // have already been seated on the same seat.
                        if (m_SitObject.CanSit())
                        {
                            Debug.Log("Defender Sit 3 " + name);
                            // Handing the seat over fills the defender's m_SitEventObject, so its
                            // CanStartAbility accepts at once without a raycast.
                            SitDefender.SetSitObject(m_SitObject);      //こちらが使用している椅子(SitObject)を相手が使えるように渡す
                            SitDefender.StartAbility();                 //相手にアビリティを実行させる
                            CharacterAI.NavMeshOFF();   //目的地に誰かいて、行けない場合は警戒をやめる
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The character is at the desired position. Mount onto the Rideable Object.
        /// </summary>
        private void InPosition()
        {
            // Mount makes GetDestinationState return a pose, and DetermineStates asks the animator
            // monitor to move to it now.
            m_RideID = RideID.Mount;
            m_AnimatorMonitor.DetermineStates();
            SatOnFlag = true;
            //通常プレイヤー以外は条件が満たされる前に、座った判定になることがあるので、設定したタグで適用する
            if (gameObject.tag == "Player")
            {
                // For the player, isCharacterSitting is set at once and isCharacterSat follows 0.7
                // seconds later; other characters wait 2 seconds and touch no shared flags.
                SystemManager.Instance.isCharacterSitting = true;
                if (m_SitObject.TrophySitCheck) { TrophyManager.Instance.SitAreaCheckAll(m_SitObject); }
                // Invoke finds the callback by its name string, so renaming isSatON or isSatON_Mob
                // silently breaks these calls.
                Invoke("isSatON", 0.7f);        
            }
            else { Invoke("isSatON_Mob", 2); }
            // sitアニメ実行中物理演算による入力を受け付けないように固定する
            if (m_SitObject.IsKinematicON == true)
            {
                //drive中はキネマチックで固定する
                m_Rigidbody.isKinematic = true;
                //アニメ中に移動が無くなる
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }                                      
            ParentBU = transform.parent;        //元の親を覚えておく
            if (m_SitObject.ParentSet == true)//一体化
            {
                // Parenting to the seat object makes the character move along with it.
                transform.SetParent(m_SitObject.gameObject.transform); // ボートの子オブジェクトとして設定
            }
            //キャラが座っている場所の子オブジェクトにする座る場所が移動する動いている場合用
            if (m_SitObject.ParentSet_SitPosition == true)
            {
                // Parenting to the slot's own transform follows a seat point that moves by itself;
                // if both parent flags are set, this second call wins.
                transform.SetParent(m_SitObject.GetSitPosition(CharacterHeightType, false, Sitting));
            }
            //Driveの時は自分の後ろ視点のカメラに変更する
            if ((m_SitObject.CameraBehind == true) && (gameObject.tag == "Player")){ SystemManager.Instance.CameraChangeBehind(); }
        }
        /// <summary>
        /// Player-only callback run through Invoke; the SatOnFlag check drops it when the ability
        /// stopped during the delay.
        /// </summary>
        private void isSatON()
        {
            if (SatOnFlag == false) return;
            isSat = true;
            SystemManager.Instance.isCharacterSat = true;
        }
        /// <summary>
        /// Same as isSatON for non-player characters, but it leaves the shared SystemManager flags
        /// alone.
        /// </summary>
        private void isSatON_Mob()
        {
            if (SatOnFlag == false) return;
            isSat = true;
        }
        /// <summary>
        /// Returns the destination state based on the specified layer and index.
        /// 指定されたレイヤーとインデックスに基づいて、宛先状態を返します。
        /// </summary>
        /// <param name="layer">The layer that the destination state should be within.</param>
        /// <returns>The name of the destination state. Empty if no destination state is within the specified layer.</returns>
        public override string GetDestinationState(int layer)
        {
            // Only the base and upper layers get a state, and only once InPosition has set the
            // mount state.
            if (m_RideID == RideID.None || (layer != m_AnimatorMonitor.BaseLayerIndex && layer != m_AnimatorMonitor.UpperLayerIndex))
            {
                return string.Empty;
            }
            // The flags are tested in this fixed order, so a seat with several pose flags set gets
            // the first one listed; with none set, the default Sit.Movement state is used.
            if (m_SitObject.FreeFallPose)
            {
                return "FreeFallSit";
            }
            if (m_SitObject.SeizaPose)
            {
                return "sit_04";
            }
            if (m_SitObject.SankakuMokubaPose)
            {
                return "gomon_sankaku_man";
            }
            if (m_SitObject.DenkiIsuPose)
            {
                return "gomon_denki_sibire_man";
            }
            if (m_SitObject.HaritukePose)
            {
                return "gomon_harituke_man";
            }
            if (m_SitObject.KousokuPose)
            {
                return "gomon_kousoku_man";
            }
            if (m_SitObject.DrivePassengerSeatPose)
            {
                return "sit_drive_Passenger_seat";
            }

            return "Sit.Movement";
        }

        /// <summary>
        /// Decrement the current altitude or start the ability.
        /// </summary>
        /// <returns>True if the movement should be continued.</returns>
        public override bool Move()
        {
            // 入力が方向の入力でストップする処理
            if (m_Controller.RelativeInputVector.z < -0.1f || m_Controller.RelativeInputVector.x < -0.1f || m_Controller.RelativeInputVector.x > 0.1f)
            {
                //現在座っているかどうか
                if (isSat == true) { StopAbility(); }
            }
             // Move always returns true, so normal processing continues; the stop check above
             // fires on backward input (z below -0.1) or sideways input (x beyond ±0.1) and
             // ignores forward input, and it acts only once isSat is true.
             return true;
        }

        /// <summary>
        /// Updates the character while the ability is active.
        /// </summary>
        /// <returns>True if normal movement should be applied.</returns>
        public override bool UpdateMovement()
        {
            // Each frame the character is set on its reserved slot's point, keeping only the
            // vertical root motion so the pose can rise or sink; for a seat at y 1.0 and root
            // motion y 0.05, the character ends up at y 1.05.
            Transform sittransform = m_SitObject.GetSitPosition(CharacterHeightType, false, Sitting);
            Vector3 sitpos = sittransform.position;
            sitpos.y += m_Controller.RootMotionForce.y;
            m_Controller.SetPosition(sitpos);
            // Velocity and root motion are zeroed so none of them carries into the next frame, and
            // returning false skips the controller's normal movement.
            m_Controller.Velocity = Vector3.zero;
            m_Controller.RootMotionForce = Vector3.zero;
            return false;
        }

        /// <summary>
        /// Updates the character rotation while the ability is active.
        /// </summary>
        /// <returns>True if normal rotation should be applied.</returns>
        public override bool UpdateRotation()
        {
            // False keeps the rotation the character had when it reached the seat.
            return false;
        }

        /// <summary>
        /// Can the ability be stopped?
        /// </summary>
        /// <returns></returns>
        public override bool CanStopAbility()
        {
            // Sitting can always be stopped, and Move decides when.
            return true;
        }

        /// <summary>
        /// The ability has stopped.
        /// </summary>
        protected override void AbilityStopped()
        {
            // Undoes AbilityStarted step by step; most steps read flags from m_SitObject, so the
            // seat reference must still be set here.
            base.AbilityStopped();
            //IKアニメーションをオンに戻す
            if (CIK_ON)
            {
                m_CharacterIK.enabled = true;
            }
            m_Rigidbody.useGravity = true;          //重力を戻す
            m_Controller.ForceRootMotion = false;   //ルートモーションを戻す
            m_RideID = RideID.None;                 //座っているIDを消す
            //イベント実行中に正座すると当たり判定が出来て進まなくなるので、当たり判定を戻す
            if (!m_SitObject.ColliderON)
            {
                m_Controller.CapsuleCollider.enabled = true;
                foreach (Collider col in m_OffColliders)
                {
                    col.enabled = true;
                }
            }
            // sitアニメ実行中物理演算による入力を受け付けないように固定していたのを戻す
            if (m_SitObject.IsKinematicON == true)
            {
                // Makes the capsule solid and the rigidbody non-kinematic again, freezes rotation
                // only, and puts the controller's grounded idle friction material back on the
                // capsule.
                gameObject.GetComponent<CapsuleCollider>().isTrigger = false;
                //drive中はキネマチックで固定する
                m_Rigidbody.isKinematic = false;
                //アニメ中に移動が無くなる
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                //衝突する椅子も動かなくする
                GetComponent<CapsuleCollider>().material = m_Controller.GroundedIdleFrictionMaterial;
            }
            //親オブジェクトを元に戻す処理
            if (m_SitObject.ParentSet == true || m_SitObject.ParentSet_SitPosition == true)
            {
                // The parent goes back to ParentBU when that is set; otherwise the character is
                // detached to the scene root.
                if (ParentBU != null)
                {
                    transform.SetParent(ParentBU);
                }
                else
                {
                    //親にされていた場合は解除する
                    transform.SetParent(null);
                }
            }
            //座っている間だけ後ろからの映像に変更したときそれを元に戻す
            if ((m_SitObject.CameraBehind == true) && (gameObject.tag == "Player")) { SystemManager.Instance.CameraResetFromBehind(); }
            if (m_SitObject == null) { return; }
            //衝突を元に戻す処理
            Collider[] sustance_colliders = m_SitObject.GetComponentsInChildren<Collider>();
            // RevertCollision is called once per enabled seat collider, not once per pair as
            // IgnoreCollision was in AbilityStarted.
            for (int j = 0; j < sustance_colliders.Length; j++)
            {
                if (sustance_colliders[j].enabled)
                {
                    LayerManager.RevertCollision(sustance_colliders[j]);
                }
            }

            // Clearing the outside seat sends the next CanStartAbility back to the raycast path.
            m_SitEventObject = null;
            //特定環境下で落ちるのを防ごうと思ったが、座るが無効になっていなかったので、座るが無効になっていたら落ちるを無効にするために挿入 6/29
            if (FallON == false) { m_Fall.enabled = true; }
            SatOnFlag = false;
            isSat = false;
            //それぞれの状態変更フラグを戻す内容
            if (gameObject.tag == "Player")
            {
                SystemManager.Instance.isCharacterSitting = false;
                SystemManager.Instance.isCharacterSat = false;
            }

            // プレイヤー以外は画面外に出た際にアニメーターをオフにする処理
            if (m_CharacterStatus.m_IsRendered != null)
            {
                //アニメの実行が終わって、アニメーターが有効でオフの条件かつ画面外ではないとき
                if (m_CharacterStatus.m_IsRendered._isRendered == false && m_Animator.enabled == true && FallON == true)
                {
                    // Turns the animator off again for a character that is not being rendered, but
                    // only when Fall stays enabled for this seat.
                    m_Animator.enabled = false;//自分のアニメーションが有効になっている状態ならば、無効にする
                }
            }
            //generic アクションを置き換えるものがあった場合それを終わらせて元に戻す動き
            if ((m_SitObject.ActionType != GenericAction.Type.None) && (m_GenericAction != null))
            {
                // The flag set in AbilityStarted is cleared before the action is stopped, and then
                // the action type goes back to None.
                if (m_GenericAction.StopOnSitEnd == true)
                {
                    m_GenericAction.StopOnSitEnd = false;
                    m_GenericAction.StopAbility();
                }
                //規定アクションへ差し替え
                m_GenericAction.type = GenericAction.Type.None;
            }
            // sitアニメ終了で物理演算による自動の回転を受け付けなくする処理の終了
            if (m_SitObject.Freeze)
            {
                // Drops the full freeze and keeps only rotation frozen, as it was before the sit.
                m_Rigidbody.constraints = 0;
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            }
            //正座する判定を解除して、他のキャラが正座できるようにする
            m_SitObject.ResetSittingNum(Sitting);
            // The slot is first returned to the seat and then marked as none here, so a stale
            // number is not reused by the next start.
            Sitting = -1;
            //敵のターゲットをリセットする処理
            for (int i = 0; i < m_CharacterStatus.GetDefenderCharaNum(); ++i)
            {
                var CharacterAI = m_CharacterStatus.DefenderChara[i].GetComponent<CharacterAI>();
                // Cleared for every defender, matching what AbilityStarted set.
                CharacterAI.isDefendCharaSit = false;   //CharacterAIの判定をリセット
            }

            //補正していた角度を戻す
            transform.localRotation = Quaternion.Euler(0, transform.localEulerAngles.y, 0);
        }

        /// <summary>
        /// プレイヤーや敵が座る場合どこにするかを指定する処理。
        /// </summary>
        /// <param name="sitObj"></param>座りたいオブジェクトの情報
        public void SetSitObject(SitObject sitObj)
        {
            // Sets both fields: m_SitEventObject makes the next CanStartAbility accept with no
            // checks, and m_SitObject is what the rest of the ability reads.
            m_SitEventObject = sitObj;
            m_SitObject = sitObj;
        }
        /// <summary>
        /// キャラクターの種族を返す
        /// </summary>
        /// <returns></returns>
        public CharacterHeightTypeID GetHeight()
        {
            // Read by Sleep to pick a bed point for the same body type.
            return CharacterHeightType;
        }
        /// <summary>
        /// キャラクターの種族をセットする
        /// 種族の高さに応じて、座る位置を変更する
        /// </summary>
        /// <param name="tID"></param>
        public void SetHeight(CharacterHeightTypeID tID)
        {
            // Takes effect on the next seat lookup, including the per-frame lookup in
            // UpdateMovement while seated.
            CharacterHeightType = tID;
        }

        /// <summary>
        /// Shows or hides the text indicator only when one is assigned.
        /// </summary>
        public override void ChangeIndicator(bool bl)
        {
            if(m_TextIndicator != null)
            {
                m_TextIndicator.SetActive(bl);
            }
        }
    }
}
