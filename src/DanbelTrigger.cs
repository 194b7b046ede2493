/*
 * Sets the player's GenericAction type to Danberu while the player's solid collider is inside this
 * trigger, and back to None on exit; trigger colliders on the player are ignored.
 */
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;

public class DanbelTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger && other.tag == "Player")
        {
            GenericAction GA = other.GetComponent<GenericAction>();
            GA.type = GenericAction.Type.Danberu;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger && other.tag == "Player")
        {
            GenericAction GA = other.GetComponent<GenericAction>();
            GA.type = GenericAction.Type.None;
        }
    }
}
