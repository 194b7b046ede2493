/*
 * Stops the Swim ability of a collider tagged Character 1 that enters this trigger, if that
 * collider's GameObject has the component enabled.
 */
using Opsive.ThirdPersonController.Abilities;
using UnityEngine;

public class SwimUnActive : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Character 1")
        {
            Opsive.ThirdPersonController.Abilities.Swim tSwim = other.GetComponent<Swim>();
            if (tSwim != null)
            {
                if (tSwim.enabled == true)
                {
                    tSwim.StopAbility();
                }
            }
        }
    }
}
