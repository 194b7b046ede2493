/*
 * The seat points of a vehicle, one per body type; DriveEdyVehicle parents the driver to the one
 * that fits its Sit height type.
 */
using UnityEngine;

public class CarSitPoint : MonoBehaviour
{
    public Transform m_SitPosR;
    public Transform m_SitPosR_CatButler;
    public Transform m_SitPosR_Child;
    public Transform m_SitPosR_Girl;
}
