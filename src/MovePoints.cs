/*
 * Holds a multiline text note and three inspector-assigned Transform arrays, with no behaviour.
 */
using UnityEngine;

public class MovePoints : MonoBehaviour
{
    [Multiline]
    public string Setumei;

    public Transform[] MovePointCnct0;
    public Transform[] MovePoint;
    public Transform[] MovePointCnct1;
}
