/*
 * Inspector references for an obstacle course: start trigger, start points, obstacles, checkpoints
 * and a bomb object.
 */
using UnityEngine;

public partial class SyogaibutuManager
{
    [SerializeField] GameObject StartTrigger;

    //[0]プレイヤー、[1]以降は他の参加者のスタート位置
    [SerializeField] GameObject[] StartPoint;

    //障害物
    [SerializeField] GameObject[] Baria;
    [SerializeField] GameObject[] Jirai;
    [SerializeField] GameObject[] CheckPoint;
    [SerializeField] GameObject Bomb;
}
