/*
 * A non-trigger "Character 1" collider in Runaway mode entering here reports its attacker, if
 * tagged Player, to PoliceManager. KeikanChase returning true shows a warning message; otherwise
 * PoliceDie is called. Reports are at least 3 seconds apart, and reportedTime starts at 0.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities.Items;
//逃走者用の交番
public class PoliceRunawayKobanTrigger : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.isTrigger==true)return;
		if(other.tag!="Character 1")return;
		CharacterAI cAI=other.GetComponent<CharacterAI> ();
		Debug.Log ("Police Koban Trigger "+other.name
			+" cAI.isMoveMode="+(cAI!=null ? cAI.isMoveMode.ToString() : "null")
			+" Time.time"+Time.time);		
		if(Time.time-reportedTime>3f && cAI!=null && cAI.isMoveMode==CharacterAI.MoveMode.Runaway){
			GameObject Player=cAI.GetAttacker();
			if(Player!=null){
				if(Player.tag=="Player"){
					if (PoliceManager.Instance.KeikanChase (true, Player) == true) {
						SystemManager.Instance.MessageAdd (Localize.Instance.FindKey("警察に通報された！注意！"));
					} else {
						PoliceManager.Instance.PoliceDie (cAI.GetAttacker ());
					}
					reportedTime = Time.time;
				}
			}
		}
	}
	private float reportedTime;
}
