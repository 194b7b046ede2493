/*
 * Ankous is set in the inspector; AnkouPos starts null, so it must be assigned before it is
 * indexed.
 */
using UnityEngine;

public partial class KateikaManager
{
    //アンコウと、その開始時の位置
    [SerializeField] GameObject[] Ankous;
    Vector3[] AnkouPos;
}
