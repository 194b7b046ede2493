/*
 * On a hard enough collision this object plays a sound and hides itself and DissObj. It then
 * activates ObjRigidbody for m_ClearTime seconds and, with EnemyON, starts a BuildingBreakManager
 * event for the hitting object four seconds later.
 */
using UnityEngine;
//家が壊れるスクリプト
public partial class HouseBreak : MonoBehaviour {
	[SerializeField] private float m_Velocity = 20f;
	[SerializeField] private float m_ClearTime=60f;
	[SerializeField] private bool EnemyON=true;
	void OnCollisionEnter(Collision collision) {
		// The squared relative speed is compared, so the default of 20 needs a relative speed
		// above about 4.47.
		if (collision.relativeVelocity.sqrMagnitude > m_Velocity) {
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySe ("HouseBreak");
			gameObject.SetActive (false);
			if (DissObj != null) {
				DissObj.SetActive (false);
			}
			ObjRigidbody.SetActive (true);
			Invoke ("DestroyRigidObj",m_ClearTime);
			attacker = collision.gameObject;
			if (EnemyON) {
				Invoke ("EnemyMake", 4f);
			}
		}
	}

	void EnemyMake(){
		BuildingBreakManager.Instance.StartEvent (attacker);
	}
	void DestroyRigidObj(){
		ObjRigidbody.SetActive (false);
	}
}
