/*
 * Holds one inspector-set GameObject reference for the weapon manager.
 */
using UnityEngine;

public partial class WeaponManager
{
    [SerializeField] GameObject WeaponTest;
}
