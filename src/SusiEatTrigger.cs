/*
 * While the Player is inside and SushiObj is active, the player's GenericAction is set to
 * EatSushi. It stops when sitting ends and has SushiObj as the object to disable; leaving resets
 * the type to None.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;

public partial class SusiEatTrigger : MonoBehaviour {
	public enum Type
	{
		Tokujou  ,
		Jou     ,
		Nami     ,
		WasabiYamamori     ,
		WasabiGunkan     ,
		SakanaHone     ,
		/// <summary>
		/// Toro is an alias with the same value as Tokujou, so the two compare equal.
		/// </summary>
		Toro = Tokujou,
	}
	public Type type;
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			Debug.Log("SusiEatTrigger SushiObj.activeSelf="+SushiObj.activeSelf);
			if(SushiObj.activeSelf==false)return;
			var GenericAction = other.GetComponent<GenericAction>();
			//座る行動と寿司食べる行動を一緒にして、強制でGenericActionとGenericActionClipを切り替えることにします
			if(GenericAction!=null){
				GenericAction.type = GenericAction.Type.EatSushi;
				GenericAction.StopOnSitEnd = true;
				GenericAction.DisableObject = SushiObj;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if(other.tag=="Player"){
			var GenericAction = other.GetComponent<GenericAction>();
			if(GenericAction!=null){
				GenericAction.type = GenericAction.Type.None;//無効化
			}
		}
	}
}
