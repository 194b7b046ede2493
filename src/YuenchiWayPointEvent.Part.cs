/*
 * Holds the ride's cars and their starting positions.
 */
using UnityEngine;

public partial class YuenchiWayPointEvent
{
    //ジェットコースターの車両と、その開始時の位置
    public GameObject[] JetBoat;
    Vector3[] m_JetPos;
}
