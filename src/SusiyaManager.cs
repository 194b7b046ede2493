/*
 * The shop starts closed in Start. OpenShop enables the door trigger and activates IppeiObj, while
 * CloseShop only disables the trigger and leaves IppeiObj as it is.
 */
using UnityEngine;

public partial class SusiyaManager : MonoBehaviour {
	public static SusiyaManager Instance;

	[SerializeField] private Collider DoorTrigger;

	public bool Open=false;
	// Use this for initialization
	void Awake () {
		Instance=this;
	}
	
	void Start(){
		CloseShop ();
	}

	public void OpenShop(){
		DoorTrigger.enabled = true;
		IppeiObj.SetActive (true);
		Open = true;
	}
	public void CloseShop(){
		DoorTrigger.enabled = false;
		Open = false;
	}
}
