/*
 * Declares an inspector-set array of objects, Objs, as a private serialized field.
 */
using UnityEngine;

public partial class EnterVisibleTriggerS
{
    [SerializeField] GameObject[] Objs;
}
