/*
 * Holds the left and right doors with their saved starting positions and rotations.
 */
using UnityEngine;

public partial class DoorOpen
{
    //左右の扉と、その開始時の位置・回転
    [SerializeField] GameObject DoorL;
    [SerializeField] GameObject DoorR;
    Vector3 PosOriginalL;
    Vector3 PosOriginalR;
    Vector3 RotateOriginalL;
    Vector3 RotateOriginalR;
}
