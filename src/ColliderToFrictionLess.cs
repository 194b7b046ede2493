/*
 * Gives every collider that touches this object the physics material taken from its own collider.
 */
using UnityEngine;

public class ColliderToFrictionLess : MonoBehaviour {
	PhysicMaterial pmate;

	void Awake(){
		pmate = GetComponent<Collider>().material;
	}

	void OnCollisionEnter(Collision collision){

		collision.collider.material = pmate;

			}

	void OnCollisionExit(Collision collision){


	}






}
