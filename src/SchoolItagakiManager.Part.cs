/*
 * Holds three inspector-set Itagaki objects, one per classroom.
 */
using UnityEngine;

public partial class SchoolItagakiManager
{
    //各教室の板書
    [SerializeField] GameObject Itagaki_Eigo;
    [SerializeField] GameObject Itagaki_Sugaku;
    [SerializeField] GameObject Itagaki_Kokugo;
}
