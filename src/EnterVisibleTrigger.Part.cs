/*
 * Declares one inspector-set object reference, Obj, as a private serialized field.
 */
using UnityEngine;

public partial class EnterVisibleTrigger
{
    [SerializeField] GameObject Obj;
}
