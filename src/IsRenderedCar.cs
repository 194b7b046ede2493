/*
 * Keeps m_IsRender equal to whether any camera currently renders this object, so other code can
 * poll a vehicle's visibility.
 */
using UnityEngine;

using UnityEngine.AI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;

[DisallowMultipleComponent]
public class IsRenderedCar : MonoBehaviour
{
    public bool m_IsRender = false;

    void Awake()
    {
    }

    void OnBecameVisible()
    {
        m_IsRender = true;
    }

    void OnBecameInvisible()
    {
        m_IsRender = false;
    }
}
