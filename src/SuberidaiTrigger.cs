/*
 * Checks colliders entering its trigger for the Player layer; the matching branch runs no
 * statements.
 */
using UnityEngine;

public class SuberidaiTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer) == "Player")
        {
        }
    }
}
