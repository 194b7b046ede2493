using UnityEngine;

namespace Opsive.ThirdPersonController.Integrations.EVP
{
public class VehicleDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Parks the vehicle at start: EVP controller, audio and input off, body kinematic and
		// CarAttack switched off, the same state DriveEdyVehicle sets on exit.
		GetComponent<global::EVP.VehicleController > ().enabled = false;
		GetComponent<global::EVP.VehicleAudio > ().enabled = false;
		GetComponent<Rigidbody> ().isKinematic =true;
		GetComponent<global::EVP.VehicleStandardInput > ().enabled =false;
		GetComponent<CarAttack>().AttackSwitch(false,true);
	}
}
}
