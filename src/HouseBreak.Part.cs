/*
 * DissObj and ObjRigidbody are set in the inspector; attacker is not serialized and starts null.
 */
using UnityEngine;

public partial class HouseBreak
{
    //壊れる前の家と、壊れた家（Rigidbody）
    [SerializeField] GameObject DissObj;
    [SerializeField] GameObject ObjRigidbody;

    //壊した相手
    GameObject attacker;
}
