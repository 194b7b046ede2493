/*
 * DoorL and DoorR are set in the inspector; PosOriginalL and PosOriginalR read as Vector3.zero
 * until assigned.
 */
using UnityEngine;

public partial class KoumonGateManager
{
    //左右の門と、その開始時の位置
    [SerializeField] GameObject DoorL;
    [SerializeField] GameObject DoorR;
    Vector3 PosOriginalL;
    Vector3 PosOriginalR;
}
