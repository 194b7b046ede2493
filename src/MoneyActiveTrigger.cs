/*
 * Fires once: the first qualifying collider sets GotFlag, activates MoneyObj and clears the
 * CarSchoolRoof mission. With CarOnly set, only Car-tagged colliders count, and only while drive
 * mode is on.
 */
using UnityEngine;

public partial class MoneyActiveTrigger : MonoBehaviour {
	[SerializeField] int MoneyNum=0;
	[SerializeField] private bool CarOnly=false;
	[SerializeField] private bool GotFlag=false;

	void OnTriggerEnter(Collider other){
		if(GotFlag==false){
			if(CarOnly==true){
				if(other.tag=="Player")return;
				if(other.tag=="Character 1")return;
				if(other.tag=="Enemy")return;
				if(other.tag!="Car")return;
				if(SystemManager.Instance.DriveModeNow==false)return;
			}
			GotFlag=true;
			MoneyObj.SetActive (true);
			TrophyManager.Instance.MissionClear (Trophy.ID.CarSchoolRoof);
		}
	}
}
