/*
 * Holds the bride, groom and guest objects, along with fields for their saved starting positions.
 */
using UnityEngine;

public partial class ChapelEventManager
{
    //花嫁・花婿と参列者。開始時の位置を保存してリセットで戻す
    [SerializeField] GameObject Hanayome;
    [SerializeField] GameObject Hanamuko;
    [SerializeField] GameObject[] Man;
    [SerializeField] GameObject[] Woman;
    Vector3 PosYome;
    Vector3 PosMuko;
    Vector3[] PosMan;
    Vector3[] PosWoman;
}
