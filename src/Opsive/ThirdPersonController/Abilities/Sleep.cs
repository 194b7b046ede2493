/*
 * Lays a character down on a bed handed in through SetSleepObject, holds it there and slowly heals
 * it until backward input gets it up. AbilityStarted picks one lying animation at random, turns
 * off IK, gravity and collision with the bed, and walks or snaps the character to the bed point;
 * it may also send nearby defenders onto the same bed. InPosition then triggers the animator and,
 * for the player, the shared sitting flags. While active, UpdateMovement pins the character to the
 * point from SleepObject.GetSitPosition, sized by the body type of the Sit ability on the same
 * object, so that component must be present. AbilityStopped restores each change in turn.
 */
using Opsive.ThirdPersonController.Abilities.Doors;
using UnityEngine;
namespace Opsive.ThirdPersonController.Abilities
{
    public class Sleep : Ability
    {
        /// <summary>
        /// Filled with the layer named Sleep when left empty in the Inspector.
        /// </summary>
        [SerializeField][Tooltip("キャラが座れるレイヤー The layers that can be sit")] protected LayerMask m_SleepLayer;
        public enum SleepTypeID { Chair, Zabuton }                                                                     //キャラが座る椅子の種類
        [SerializeField] private SleepTypeID SitType;                                                                     //キャラが座る椅子の選択
        private RaycastHit m_RaycastHit;
        /// <summary>
        /// NonSerialized keeps it out of saved scene data, so it is only set at run time, through
        /// SetSleepObject.
        /// </summary>
        [System.NonSerialized] public SleepObject m_SleepObject;
        /// <summary>
        /// Bed handed in through SetSleepObject; it is the only way CanStartAbility returns true,
        /// and AbilityStopped clears it.
        /// </summary>
        private SleepObject m_SleepEventObject;
        private Rigidbody m_Rigidbody;                               //キャラクターのRigidbody
        private Collider[] m_Colliders;                              //キャラクターのコライダー
        private CharacterStatus m_CharacterStatus;                   //キャラクターステータス
        private Fall m_Fall;                                         //落ちるアビリティ
        private CharacterIK m_CharacterIK;                           //IKを制御しているコンポーネント
        /// <summary>
        /// Records whether IK was on before the ability, so AbilityStopped turns it back on only in
        /// that case.
        /// </summary>
        private bool CIK_ON;                                         //IKコンポーネントの有効判定

        [SerializeField][Tooltip("キャラクターがマウントを開始できるRideableObjectからの距離 The distance away from the RideableObject that the character can start to mount")] protected float m_MountDistance = 2f;
        [SerializeField][Tooltip("キャラがRideableObjectにマウントできる最大角度 The maximum angle that the character can mount onto the RideableObject")] protected float m_MaxMountAngle = 120f;
        [SerializeField][Tooltip("スタートクライミング位置に移動する正規化された速度" +"The normalized speed to move to the start climbing position")]
        public float m_MinMoveToTargetSpeed = 0.5f;
        private bool FallON = true;     //このオブジェクトはFallを適用するか判定するフラグ
        /// <summary>
        /// Animator state names; AbilityStarted draws one at random on each start and
        /// GetDestinationState returns it, so each name needs a matching state in the controller.
        /// </summary>
        private string[] AnimeName = {"bed_01", "bed_02", "bed_03", "f02_liedown_01", "f02_liedown_02", "f02_liedown_03", "liedown_06" };
        /// <summary>
        /// Empty until the first start, and then it holds the name chosen for the current lie-down.
        /// </summary>
        private string m_ChosenAnimeName = "";
        /// <summary>
        /// Set and cleared only for the player; isSatON checks it so a callback arriving after the
        /// stop does nothing.
        /// </summary>
        private bool SleepOnFlag = false;
        
        private Fly m_Fly;                                         //Flyの状態判定用
        private GenericAction m_GenericAction;
        /// <summary>
        /// Source of the body height type used for every bed-point lookup, including the per-frame
        /// one while lying down.
        /// </summary>
        private Sit m_Sit;
        /// <summary>
        /// Healed a little on every Move call while lying down.
        /// </summary>
        private Health m_Health;

        protected override void Awake()
        {
            base.Awake();
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Colliders = GetComponentsInChildren<Collider>();     //キャラクターの全コライダーを取得
            m_Fall = GetComponent<Fall>();
            m_GenericAction = GetComponent<GenericAction>();
            // A zero mask means none was set; NameToLayer gives the index and 1 shifted by it
            // gives the mask bit.
            if (m_SleepLayer.value == 0)
            {
                m_SleepLayer = 1 << LayerMask.NameToLayer("Sleep");
            }
            m_CharacterIK = GetComponent<CharacterIK>();//Characterは存在しないので、代わりにIKで代用
            m_CharacterStatus = GetComponent<CharacterStatus>();
            m_Fly = GetComponent<Fly>();
            m_Sit = GetComponent<Sit>();
            m_Health = GetComponent<Health>();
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
            // Without a bed from SetSleepObject the ability never starts on its own: the checks
            // below can only refuse. With a bed, all checks are skipped, even a disabled ability
            // or active flight.
            if (m_SleepEventObject == null)
            {
                if (enabled == false)
                {
                    return false;
                }
                if ((m_Fly != null) && (m_Fly.IsActive))
                {
                    return false;
                }
                
            }
            else
            {
                //タイムラインから椅子を取得
                m_SleepObject = m_SleepEventObject;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The ability has started.
        /// </summary>
        protected override void AbilityStarted()
        {
            // Random.Range with int bounds excludes the upper one, so with seven names the index
            // runs from 0 to 6 and every name can be drawn.
            m_ChosenAnimeName = AnimeName[Random.Range(0, AnimeName.GetLength(0))];    //アニメの名前を指定数の配列の中からランダムで取得
            //IKアニメーションをオフにする
            if (m_CharacterIK != null)
            {
                CIK_ON = m_CharacterIK.enabled;
                m_CharacterIK.enabled = false;
            }
            // With gravity off and root motion forced, UpdateMovement can hold the character
            // exactly on the bed point.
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
                m_Animator.enabled = true;  //自分のアニメーターをオンにする
            }
            // キャラクターと Sit.csの対象オブジェクトが衝突しないように、
            // Sit.csの対象オブジェクトの全子オブジェクトを取得し、ループして衝突を無効にする
            Collider[] sustance_colliders = m_SleepObject.GetComponentsInChildren<Collider>();
            // Every enabled bed collider is paired with every enabled, active character collider;
            // for example, 2 bed colliders and 4 character colliders give 8 IgnoreCollision calls.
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
            //キャラが座る位置を確定する
            Transform target = m_SleepObject.GetSitPosition(m_Transform.position, m_Sit.GetHeight());
            //座る位置に移動
            if (m_SleepObject.MoveInstant == false)
            {
                // The bed point depends on the character's current position and the Sit ability's
                // height type; MoveToTarget calls InPosition on arrival, while the instant branch
                // snaps the character and calls it at once.
                MoveToTarget(target.position, target.rotation, m_MinMoveToTargetSpeed, InPosition);
            }
            //指定した位置にワープ
            else
            {
                m_Controller.SetPosition(target.position);
                m_Controller.SetRotation(target.rotation);
                InPosition();
            }
            //アニメーションを差し替えたジェネリックアクションの実行
            if ((m_SleepObject.ActionType != GenericAction.Type.None) && (m_GenericAction != null))
            {
                // Makes the bed's own action type the one the GenericAction ability plays, and
                // StopOnSitEnd tells AbilityStopped to stop that action too.
                m_GenericAction.type = m_SleepObject.ActionType;
                m_GenericAction.StopOnSitEnd = true;
            }
            // sitアニメ実行中物理演算で回転しないように固定する
            if (m_SleepObject.Freeze)
            {
                // Freezing all axes keeps physics from turning or pushing the character while it
                // lies down.
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }
            //特定環境下で落ちるのを防ごうと思ったが、座るが無効になっていたので保険として挿入 6/16
            if (FallON == false) { m_Fall.enabled = false; }
            //セッション限り以外で寝た時にバグが発生した時は、元に復元するために影のオブジェクトをオフにしている
            if (SystemManager.Instance.BlobShadow != null) { SystemManager.Instance.BlobShadow.SetActive(false); }

            //自分に向かって攻撃する敵の警戒をやめる
            for (int i = 0; i < m_CharacterStatus.GetDefenderCharaNum(); ++i)
            {
                //攻撃の警戒をしない
                CharacterAI CharacterAI = m_CharacterStatus.DefenderChara[i].GetComponent<CharacterAI>();
                // isDefendCharaSleep is set on every defender, near or far, and AbilityStopped
                // clears it on all of them.
                CharacterAI.isDefendCharaSleep = true;
                Debug.Log("Defender Sleep 0 " + name);
                //近い敵をキャラがいる位置に誘き寄せて座らせる
                if (m_SleepObject.SleepNearDefender)
                {
                    Debug.Log("Defender Sleep 1 " + name);
                    var defender = m_CharacterStatus.DefenderChara[i];
                    // Squared distance below 20 means within about 4.47 units: a defender 4 units
                    // away (16) joins, while one 5 units away (25) does not.
                    if ((defender.transform.position - transform.position).sqrMagnitude < 20f)
                    {
                        Debug.Log("Defender Sleep 2 " + name);
                        var SleepDefender = defender.GetComponent<Sleep>();
                        // CanSleep is rechecked for each defender, after earlier defenders have
                        // already been given the same bed.
                        if (m_SleepObject.CanSleep())
                        {
                            Debug.Log("Defender Sleep 3 " + name);
                            // Handing over the bed fills the defender's m_SleepEventObject, the
                            // only route by which its CanStartAbility returns true.
                            SleepDefender.SetSleepObject(m_SleepObject);      //こちらが使用している椅子(SitObject)を相手が使えるように渡す
                            SleepDefender.StartAbility();                // 相手にアビリティを実行させる
                            CharacterAI.NavMeshOFF();             //目的地に誰かいて、行けない場合は警戒をやめる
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
            // There is no mount state to set here, because GetDestinationState already returns the
            // chosen name, so DetermineStates alone starts the pose.
            m_AnimatorMonitor.DetermineStates();
            //通常プレイヤー以外は条件が満たされる前に、座った判定になることがあるので、設定したタグで適用する
            if (gameObject.tag == "Player") { 
                // Only the player sets the shared flags and SleepOnFlag; isCharacterSat follows
                // 0.5 seconds later through isSatON, which Invoke finds by its name string.
                SystemManager.Instance.isCharacterSitting = true;
                if (m_SleepObject.TrophySitCheck) { TrophyManager.Instance.SitAreaCheckAll(null); }
                SleepOnFlag = true;
                Invoke("isSatON", 0.5f);
            }
            // sitアニメ実行中物理演算による入力を受け付けないように固定する
            if (m_SleepObject.IsKinematicON == true)
            {
                //drive中はキネマチックで固定する
                m_Rigidbody.isKinematic = true;
                //アニメ中に移動が無くなる
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }
            // Parenting to the bed object makes the character move along with it, and
            // AbilityStopped detaches it to the scene root.
            if (m_SleepObject.ParentSet == true)
            {
             transform.SetParent(m_SleepObject.gameObject.transform); // ボートの子オブジェクトとして設定
            }
        }
        /// <summary>
        /// Dropped when the ability stopped within the delay, since stopping clears SleepOnFlag for
        /// the player.
        /// </summary>
        private void isSatON()
        {
            if (SleepOnFlag == false) return;
            SystemManager.Instance.isCharacterSat = true;
        }
        /// <summary>
        /// Returns the destination state based on the specified layer and index.
        /// 指定されたレイヤーとインデックスに基づいて、宛先状態を返します。
        /// </summary>
        /// <param name="layer">The layer that the destination state should be within.</param>
        /// <returns>The name of the destination state. Empty if no destination state is within the specified layer.</returns>
        public override string GetDestinationState(int layer)
        {
            // Returns the chosen name for the base and upper layers whenever asked, with no mount
            // check as in Sit.
            if (layer != m_AnimatorMonitor.BaseLayerIndex && layer != m_AnimatorMonitor.UpperLayerIndex)
            {
                return string.Empty;
            }
            
            return m_ChosenAnimeName;
        }

        /// <summary>
        /// Decrement the current altitude or start the ability.
        /// </summary>
        /// <returns>True if the movement should be continued.</returns>
        public override bool Move()
        {
            // 入力が方向の入力でストップする処理
            if (m_Controller.RelativeInputVector.z < -0.1f )
            {
                // Only backward input (z below -0.1) gets the character up; sideways input does
                // not, and there is no settling wait as in Sit.
                StopAbility();
            }
            //すぐに起きないよう処理 
            if (m_Health.CurrentHealth < m_Health.MaxHealth)
            {
                // Heals 0.01 on each Move call while below max; at 60 calls a second that is 0.6
                // health per second, so 30 missing health takes about 50 seconds.
                m_Health.Heal(0.01f);
            }

            return true;
        }

        /// <summary>
        /// Updates the character while the ability is active.
        /// </summary>
        /// <returns>True if normal movement should be applied.</returns>
        public override bool UpdateMovement()
        {
            // Each frame the character is set on the bed point, keeping only the vertical root
            // motion so the pose can rise or sink while horizontal drift is discarded.
            Transform sittransform = m_SleepObject.GetSitPosition(m_Transform.position, m_Sit.GetHeight());
            Vector3 targetPosition = sittransform.position;
            targetPosition.y += m_Controller.RootMotionForce.y;
            m_Controller.SetPosition(targetPosition);
            // Zeroing velocity and root motion stops them carrying into the next frame, and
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
            // False keeps the rotation the character had when it reached the bed.
            return false;
        }

        /// <summary>
        /// Can the ability be stopped?
        /// </summary>
        /// <returns></returns>
        public override bool CanStopAbility()
        {
            // Lying down can always be stopped, and Move decides when.
            return true;
        }

        /// <summary>
        /// The ability has stopped.
        /// </summary>
        protected override void AbilityStopped()
        {
            // Undoes AbilityStarted; every step below reads m_SleepObject, so the bed reference
            // must still be set.
            base.AbilityStopped();
            //IKアニメーションをオンに戻す
            if (CIK_ON)
            {
                m_CharacterIK.enabled = true;
            }
            // プレイヤー以外は画面外に出た際にアニメーターをオフにする処理
            if (m_CharacterStatus.m_IsRendered != null)
            {
                //アニメの実行が終わって、アニメーターが有効でオフの条件かつ画面外ではないとき
                if (m_CharacterStatus.m_IsRendered._isRendered == false && m_Animator.enabled == true)
                {
                    // Here the animator is turned off for an unrendered character regardless of
                    // the bed's settings.
                    m_Animator.enabled = false;//自分のアニメーションが有効になっている状態ならば、無効にする
                }
            }
            m_Rigidbody.useGravity = true;          //重力を戻す
            m_Controller.ForceRootMotion = false;   //ルートモーションを戻す

            //イベント実行中に正座すると当たり判定が出来て進まなくなるので、当たり判定を戻す
            if (!m_SleepObject.ColliderON) { m_Controller.GetComponent<CapsuleCollider>().enabled = true; }
            
            // sitアニメ実行中物理演算による入力を受け付けないように固定していたのを戻す
            if (m_SleepObject.IsKinematicON == true)
            {
                // Makes the capsule solid and the rigidbody non-kinematic again, freezes rotation
                // only, and restores the controller's grounded idle friction material.
                gameObject.GetComponent<CapsuleCollider>().isTrigger = false;
                //drive中はキネマチックで固定する
                m_Rigidbody.isKinematic = false;
                //アニメ中に移動が無くなる
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
                //衝突する椅子も動かなくする
                GetComponent<CapsuleCollider>().material = m_Controller.GroundedIdleFrictionMaterial;
            }
            //親オブジェクトを元に戻す処理
            if (m_SleepObject.ParentSet == true) { transform.SetParent(null); }    //親にされていた場合は解除する
            //補正していた高さを戻す
            transform.localRotation = Quaternion.Euler(0, transform.localEulerAngles.y, 0);
            //衝突を元に戻す処理
            Collider[] sustance_colliders = m_SleepObject.GetComponentsInChildren<Collider>();
            // RevertCollision is called once per enabled bed collider rather than once per pair.
            for (int j = 0; j < sustance_colliders.Length; j++)
            {
                if (sustance_colliders[j].enabled)
                {
                    LayerManager.RevertCollision(sustance_colliders[j]);
                }
            }
            m_SleepObject.ResetSleeping();
            // After this the character will not lie down again until SetSleepObject is called
            // anew.
            m_SleepEventObject = null;
            //特定環境下で落ちるのを防ごうと思ったが、座るが無効になっていなかったので、座るが無効になっていたら落ちるを無効にするために挿入 6/29
            if (FallON == false) { m_Fall.enabled = true; }
            //それぞれの状態変更フラグを戻す内容
            if (gameObject.tag == "Player")
            {
                // Cleared only for the player, matching InPosition, which sets these only for the
                // player.
                SleepOnFlag = false;
                SystemManager.Instance.isCharacterSitting = false;
                SystemManager.Instance.isCharacterSat = false;
            }
            //generic アクションを置き換えるものがあった場合それを終わらせて元に戻す動き
            if ((m_SleepObject.ActionType != GenericAction.Type.None) && (m_GenericAction != null))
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
            if (m_SleepObject.Freeze)
            {
                // Drops the full freeze and keeps only rotation frozen.
                m_Rigidbody.constraints = 0;
                m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            }
            //セッション限り以外で寝た時にバグが発生した時は、元に復元するために影のオブジェクトをオフにしている
            if (SystemManager.Instance.BlobShadow != null) { SystemManager.Instance.BlobShadow.SetActive(true); }

            //敵のターゲットをリセットする処理
            for (int i = 0; i < m_CharacterStatus.GetDefenderCharaNum(); ++i)
            {
                var CharacterAI = m_CharacterStatus.DefenderChara[i].GetComponent<CharacterAI>();
                // Cleared for every defender, matching what AbilityStarted set.
                CharacterAI.isDefendCharaSleep = false;   //CharacterAIの判定をリセット
            }
        }

        /// <summary>
        /// プレイヤーや敵が寝る場合どこにするかを指定する処理。
        /// </summary>
        /// <param name="sleepObj"></param>寝たいオブジェクトの情報
        public void SetSleepObject(SleepObject sleepObj)
        {
            // Sets both fields: m_SleepEventObject lets the next CanStartAbility succeed, and
            // m_SleepObject is what the rest of the ability reads.
            m_SleepEventObject = sleepObj;
            m_SleepObject = sleepObj;
        }
        
        /// <summary>
        /// Shows or hides the text indicator only when one is assigned.
        /// </summary>
        public override void ChangeIndicator(bool bl)
        {
            if (m_TextIndicator != null)
            {
                m_TextIndicator.SetActive(bl);
            }
        }
    }
}
