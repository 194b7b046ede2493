/*
 * The chase target of an AI car (the patrol cars): PoliceManager sends a car after the attacker
 * with SetNewTarget, CarHealth turns it on whoever of the players hits it. AICarDriver drives the
 * car toward target while this component is enabled.
 */
using UnityEngine;

public class AgentController : MonoBehaviour
{
    public Transform target;

    public void SetNewTarget(Transform newTarget)
    {
        target = newTarget;
    }
}
