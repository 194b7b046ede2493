/*
 * Keeps parasol, skewer and person objects with arrays for their starting positions.
 */
using UnityEngine;

public partial class BeachBBQManager
{
    //パラソル・串・人。開始時の位置を保存してリセットで戻す
    [SerializeField] GameObject[] ParasolSet;
    [SerializeField] GameObject[] KusiSet;
    [SerializeField] GameObject[] Human;
    Vector3[] ParasolSetPos;
    Vector3[] KusiSetPos;
    Vector3[] HumanPos;
}
