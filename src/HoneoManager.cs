/*
 * Runs an evening event at the school. CharacterBeginCheck starts the CharacterShow coroutine when
 * the place, time and Showed flag allow it, and calls CharacterHide through its second condition.
 * CharacterShow enables HoneoObj, TyoukokuObj and BronzeObj, seats pooled copies of HoneoObj at
 * each ObjPoint and records every Health to watch. CharacterHide undoes this and returns the three
 * to their home points. Update polls both Health lists and clears a trophy mission once every
 * entry in a list is dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Opsive.ThirdPersonController;

public partial class HoneoManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if several instances exist, the one whose Awake ran last is kept.
	/// </summary>
	public static HoneoManager Instance;

	//時間が無くなったのでゲーム用に
	public Transform ParentTrm;

	[SerializeField] private List<GameObject> HoneoObjs=new List<GameObject>();//配置用リスト
	/// <summary>
	/// One copy of HoneoObj is spawned at each point, and each point must carry a SitObject for
	/// that copy to sit on.
	/// </summary>
	[SerializeField] private Transform[] ObjPoint;//配置地点

	/// <summary>
	/// Holds the pooled copies made by CharacterShow; CharacterHide hands each one back to
	/// ObjectPool and then empties the list.
	/// </summary>
	public List<GameObject> HoneoS=new List<GameObject>();

	[SerializeField] private Transform HoneoPoint;
	[SerializeField] private Transform TyoukokuPoint;
	[SerializeField] private Transform BronzePoint;

	/// <summary>
	/// Index 0 is HoneoObj's own Health, added before any spawned copy; CharacterHide respawns
	/// through that entry, so the order matters.
	/// </summary>
	[SerializeField] private List<Health> m_EnemyHealth=new List<Health>();

	/// <summary>
	/// Index 0 is TyoukokuObj and index 1 is BronzeObj, in the order CharacterShow adds them;
	/// CharacterHide relies on that order.
	/// </summary>
	[SerializeField] private List<Health> m_ZouHealth=new List<Health>();

	[SerializeField] private int Max = 10;

	[SerializeField] public bool HoneoClear = false;
	[SerializeField] public bool ZouClear = false;

	public bool Showed=false;

	/// <summary>
	/// Compared with SystemManager.Instance.GameTime, where 68400 = 19 × 3600. The checks are
	/// strict, so a GameTime of exactly 68400 does not start the show.
	/// </summary>
	private int BeginTime = 68400;//19時
	private int EndTime = 86400;//24時

	void Awake(){
		Instance=this;
	}

	public void CharacterBeginCheck(){
		//イベントフラグが満たされていて、時間が満たされていれば実行
		if((SystemManager.Instance.m_CharaPlace==SystemManager.PlaceID.SchoolIn)
			&& SystemManager.Instance.GameTime > BeginTime && SystemManager.Instance.GameTime < EndTime
			&& Showed == false
		){
			// Showed becomes true on the coroutine's first step, which runs inside StartCoroutine,
			// so a repeat check during the spawn loop cannot start a second show.
			StartCoroutine(CharacterShow());
		}
		if(Showed == true
			&& SystemManager.Instance.GameTime < BeginTime || SystemManager.Instance.GameTime > EndTime
		){
			CharacterHide();
		}
	}

	public IEnumerator CharacterShow(){
		Showed = true;
		var zero = new Vector3(0f,0f,0f);
		Quaternion Rot = new Quaternion();
		Rot = Quaternion.identity;

		DoorSyodouFuusa.SetActive (false);
		BronzeDoor.GetComponent<Collider> ().enabled = true;
		if(HoneoObj!=null){
			HoneoFreezeObj.SetActive (false);
			HoneoObj.SetActive (false);
			// Switching HoneoObj off and then on makes Unity run its OnDisable and OnEnable
			// callbacks again.
			HoneoObj.SetActive (true);
			var HoneoAI = HoneoObj.GetComponent<CharacterAI> ();
			HoneoObj.GetComponent<ChatEvent> ().enabled = true;
			HoneoObj.GetComponent<CapsuleCollider> ().enabled = true;
			m_EnemyHealth.Add (HoneoObj.GetComponent<Health> ());
			TyoukokuObj.GetComponent<CharacterAI> ().enabled = true;
			TyoukokuObj.GetComponent<ChatEvent> ().enabled = true;
			TyoukokuObj.GetComponent<CapsuleCollider> ().enabled = true;
			TyoukokuObj.GetComponent<CharacterStatus> ().m_IsRendered.enabled = true;
			m_ZouHealth.Add (TyoukokuObj.GetComponent<Health> ());

			BronzeObj.GetComponent<CharacterAI> ().enabled = true;
			BronzeObj.GetComponent<ChatEvent> ().enabled = true;
			BronzeObj.GetComponent<CapsuleCollider> ().enabled = true;
			BronzeObj.GetComponent<CharacterStatus> ().m_IsRendered.enabled = true;
			m_ZouHealth.Add (BronzeObj.GetComponent<Health> ());



			var ParentTrm = this.ParentTrm;
			HoneoObj.SetActive (true);
			HoneoAI.Root.SetActive (true);
			// Makes one copy per ObjPoint and waits one second after each, so with 5 points about
			// 5 seconds pass before the closing steps run.
			for (int i=0; i<ObjPoint.GetLength(0); i++) {
				Debug.Log ("Honeo A" + i);
				// HoneoObj, its Root, its view and its Animator are switched on again before each
				// copy is made from it.
				HoneoObj.SetActive (true);
				HoneoAI.Root.SetActive (true);
				//本人出現
				HoneoObj.GetComponent<CharacterAI>().CharaView(true);
				HoneoObj.GetComponent<Animator>().enabled=true;
				var NPCObj = ObjectPool.Instantiate (HoneoObj, ObjPoint [i].position, Rot);
				Debug.Log ("Honeo B" + i);
				NPCObj.transform.SetParent (ParentTrm);
				var AI = NPCObj.GetComponent<CharacterAI> ();
				AI.Root.SetActive (true);
				NPCObj.GetComponent<CharacterStatus>().m_IsRendered.enabled=true;
				// Each copy's AI is reset and enabled, then stopped, so the Sit ability can seat
				// it on the point's SitObject.
				AI.Reset ();
				AI.enabled = true;
				zero.z += 0.3f;
				m_EnemyHealth.Add (NPCObj.GetComponent<Health> ());
				HoneoS.Add (NPCObj);//AR_BONE削除用
				Debug.Log ("Honeo C" + i);
				AI.StopMove ();
				//座る
				var Sit=NPCObj.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>();
				Sit.SetSitObject (ObjPoint [i].GetComponent<Opsive.ThirdPersonController.SitObject>());
			Sit.StartAbility ();
				yield return new WaitForSeconds (1f);
			}
			// After all copies exist, the template's AI is enabled, both freeze objects'
			// EnemyReplaceTrigger components are armed, and HoneoObj and TyoukokuObj are
			// deactivated; BronzeObj stays active.
			HoneoObj.GetComponent<CharacterStatus> ().m_IsRendered.enabled = true;
			HoneoAI.enabled = true;
			HoneoFreezeObj.SetActive (true);
			HoneoFreezeObj.GetComponent<EnemyReplaceTrigger>().ON = true;
			TyoukokuFreezeObj.GetComponent<EnemyReplaceTrigger>().ON = true;
			HoneoObj.SetActive (false);
			TyoukokuObj.SetActive (false);
			// Turns Update polling back on, which turns itself off once both missions are cleared.
			this.enabled = true;
		}
		yield break;
	}

	/// <summary>
	/// Reads m_EnemyHealth[0] and m_ZouHealth[0] and [1] as filled by CharacterShow, and puts the
	/// three characters back in their frozen idle poses.
	/// </summary>
	public void CharacterHide(){
		BronzeDoor.GetComponent<Collider> ().enabled = false;
		DoorSyodouFuusa.SetActive (true);

		HoneoObj.GetComponent<CharacterAI>().enabled = false;
		TyoukokuObj.GetComponent<CharacterAI>().enabled = false;
		BronzeObj.GetComponent<CharacterAI>().enabled = false;
		SystemManager.Instance.BattleCntAdd (HoneoObj, false);
		SystemManager.Instance.BattleCntAdd (TyoukokuObj, false);
		SystemManager.Instance.BattleCntAdd (BronzeObj, false);
		// Runs Count + 1 times: with two statues, i goes 0, 1, 2 and respawns HoneoObj's entry,
		// then TyoukokuObj's, then BronzeObj's at their home points.
		for(int i=0;i<m_ZouHealth.Count+1;i++) {
			if (i == 0) {
				m_EnemyHealth[i].GetComponent<CharacterRespawner> ().SpawnLocal (HoneoPoint.position, HoneoPoint.rotation);
			}
			if (i == 1) {
				m_ZouHealth[0].GetComponent<CharacterRespawner> ().SpawnLocal (TyoukokuPoint.position, TyoukokuPoint.rotation);
			}
			if (i == 2){
				m_ZouHealth[1].GetComponent<CharacterRespawner> ().SpawnLocal (BronzePoint.position, BronzePoint.rotation);
			}
		}

		HoneoObj.transform.SetPositionAndRotation (HoneoPoint.position, HoneoPoint.rotation);
		TyoukokuObj.transform.SetPositionAndRotation (TyoukokuPoint.position, TyoukokuPoint.rotation);
		BronzeObj.transform.SetPositionAndRotation (BronzePoint.position, BronzePoint.rotation);

		HoneoObj.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime ("HoneoIdle1","HoneoIdle1",false,false);
		TyoukokuObj.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime ("sekkouzo","sekkouzo",false,false);
		BronzeObj.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime ("bronz_pose_01","bronz_pose_01",false,false);

		// Freezing X, Z and rotation keeps the three standing in place while still allowing
		// vertical movement.
		HoneoObj.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ  | RigidbodyConstraints.FreezeRotation;
		TyoukokuObj.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ  | RigidbodyConstraints.FreezeRotation;
		BronzeObj.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ  | RigidbodyConstraints.FreezeRotation;

		BronzeObj.transform.SetPositionAndRotation (BronzePoint.position, BronzePoint.rotation);


		// BronzeObj returns to its pose action with navigation off, while the other two are
		// deactivated below.
		var BronzeAI=BronzeObj.GetComponent<CharacterAI>();
		BronzeAI.Reset ();
		BronzeAI.NavMeshOFF();
		BronzeAI.isActionMode = CharacterAI.ActionMode.BronzePose1;
		BronzeAI.ChangeMoveMode (CharacterAI.MoveMode.Action);

		// Each pooled copy is removed from the battle count, deactivated and handed back to
		// ObjectPool.
		for(int i=0;i<HoneoS.Count;i++){
			SystemManager.Instance.BattleCntAdd (HoneoS [i], false);
			HoneoS [i].SetActive (false);
			ObjectPool.Destroy (HoneoS [i]);
		}
		HoneoObj.SetActive (false);
		TyoukokuObj.SetActive (false);
		HoneoFreezeObj.GetComponent<EnemyReplaceTrigger>().Reset();
		TyoukokuFreezeObj.GetComponent<EnemyReplaceTrigger>().Reset();

		// Emptying the lists lets the next CharacterShow rebuild them in the same index order.
		HoneoS.Clear ();
		m_EnemyHealth.Clear ();
		m_ZouHealth.Clear ();

		BronzeDoor.GetComponent<DoorOpen>().DoorCloseInstant();
		// Lets CharacterBeginCheck start the show again.
		Showed = false;
	}

	void Update(){
		//毎回HealthクラスのCurrentHealthじゃ負荷が大きいので半分に
		if(SystemManager.FrameCnt==0 || SystemManager.FrameCnt==15){
			if(HoneoClear==false){
				// Walks the list in order and stops at the first living entry, so the mission
				// clears only when every entry is at or below zero. For example, healths 0, 0, 5
				// break at i = 2, and an empty list never clears.
				for(int i=0;i<m_EnemyHealth.Count;i++){
					if (m_EnemyHealth [i].CurrentHealth <= 0) {
						if(i==m_EnemyHealth.Count-1){
							//クリア
							TrophyManager.Instance.MissionClear (Trophy.ID.Event_Gaikotu);
							HoneoClear = true;
						}
					} else {
						break;
					}
				}
			}
			// Same ordered scan for the two statues' Health entries.
			if(ZouClear==false){
				for(int i=0;i<m_ZouHealth.Count;i++){
					if (m_ZouHealth [i].CurrentHealth <= 0) {
						if(i==m_ZouHealth.Count-1){
							//クリア
							TrophyManager.Instance.MissionClear (Trophy.ID.Event_Zou);
							ZouClear = true;
						}
					} else {
						break;
					}
				}
			}
			// Once both missions are cleared, polling stops until CharacterShow enables the
			// component again.
			if (HoneoClear == true && ZouClear == true) {
				this.enabled = false;
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(this.enabled==false || other.tag!="Player")return;
	}
}
