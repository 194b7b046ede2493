/*
 * Any collider entering, with no tag check, calls SyogaibutuManager.Instance.GameStart.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class SegwayStartTrigger : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		SyogaibutuManager.Instance.GameStart ();
	}
}
