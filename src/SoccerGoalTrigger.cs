/*
 * Player or "Character 1" colliders entering report this goal as 0 for A or 1 for B to
 * OodamaManager, if present.
 */
using UnityEngine;

public class SoccerGoalTrigger : MonoBehaviour {
	public enum GoalAB{A,B}

	[SerializeField] private GoalAB goal;

	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="Character 1"){
			if(OodamaManager.Instance!=null)OodamaManager.Instance.Goal((int)goal);
		}
	}
}
