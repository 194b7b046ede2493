/*
 * As an interactable target, this is ready only while Susi exists, is active and the character is
 * sitting; interacting hides Susi.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;

public partial class SusiEat:MonoBehaviour,IInteractableTarget
{
	public Transform HandR;
	public Transform HasiPosition;

	void Awake(){
		
	}

	public void Interact () {
		Susi.SetActive(false);
	}

	public bool IsInteractionReady () {
		if (Susi != null && Susi.activeSelf == true && SystemManager.Instance.isCharacterSitting==true) {
			return true;
		}
		return false;
	}
}
