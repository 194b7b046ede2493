/*
 * Holds the Items array of scene objects set in the inspector.
 */
using UnityEngine;

public partial class PickupItemActiveManager
{
    [SerializeField] GameObject[] Items;
}
