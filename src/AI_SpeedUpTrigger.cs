/*
 * When a "Character 1" collider enters, this object's own CharacterAI gets Speed 1, but only in
 * DanceRotate mode.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class AI_SpeedUpTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.tag=="Character 1"){
			var AI=GetComponent<CharacterAI>();
			if(AI!=null){
				if(AI.isActionMode==CharacterAI.ActionMode.DanceRotate){
					AI.Speed=1f;
				}
			}
		}
	}
}
