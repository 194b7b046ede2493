/*
 * Declares one inspector-set object reference, obj, as a private serialized field.
 */
using UnityEngine;

public partial class EnterTriggerObjActive
{
    [SerializeField] GameObject obj;
}
