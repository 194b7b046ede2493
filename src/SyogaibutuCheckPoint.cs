/*
 * Any entering collider calls CheckAdd, then the checkpoint deactivates its GameObject and does
 * not fire again.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class SyogaibutuCheckPoint : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		SyogaibutuManager.Instance.CheckAdd ();
		this.gameObject.SetActive (false);
	}
}
