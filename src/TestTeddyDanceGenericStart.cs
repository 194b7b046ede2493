/*
 * When this renderer becomes visible, a living parent that is not running away enables its
 * Animator and starts its Generic ability. A living runaway gets only its Animator back, and a
 * dead one gets nothing. Becoming invisible always disables the parent Animator.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;


[DisallowMultipleComponent]
public class TestTeddyDanceGenericStart : MonoBehaviour
{
	private void OnBecameVisible(){
		if(GetComponentInParent<Health> ().CurrentHealth>0f && GetComponentInParent<CharacterAI>().isMoveMode!=CharacterAI.MoveMode.Runaway){
			DanceStart ();
		} else if (GetComponentInParent<Health> ().CurrentHealth > 0f)GetComponentInParent<Animator> ().enabled = true;
	}

	private void DanceStart(){
		GetComponentInParent<Animator> ().enabled = true;
		GetComponentInParent<RigidbodyCharacterController>().TryStartAbility (GetComponentInParent<Generic>());
	}

	private void OnBecameInvisible(){
			GetComponentInParent<Animator> ().enabled = false;
	}
}
