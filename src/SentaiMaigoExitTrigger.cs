/*
 * Each time a non-trigger collider whose name contains "2_sentaiWhite (Mob)" enters, its greeting
 * becomes localized "Whew!" and is shown and copied to RangerYellowChat. If SentaiManager exists,
 * it also switches enemies to attack mode and clears the mission.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class SentaiMaigoExitTrigger : MonoBehaviour {
	//レンジャー用セリフが入っているChatEvent
	[SerializeField] private ChatEvent RangerYellowChat;

	void OnTriggerEnter(Collider other){
		if(!other.isTrigger){
			if (other.name.IndexOf ("2_sentaiWhite (Mob)") >= 0) {
				other.GetComponent<ChatEvent>().str_Aisatu=Localize.Instance.FindChat("Whew!");
				other.GetComponent<ChatEvent>().Chat(other.GetComponent<ChatEvent>().str_Aisatu,20f);
				RangerYellowChat.str_Aisatu=other.GetComponent<ChatEvent>().str_Aisatu;
				if (SentaiManager.Instance != null){
					SentaiManager.Instance.EnemyChangeAttackMode ();
					TrophyManager.Instance.MissionClear (Trophy.ID.Event_LostPerson);
				}
			}
		}
	}
}
