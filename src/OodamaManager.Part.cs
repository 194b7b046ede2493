/*
 * StartTrigger, Bomb and the ordered StartPoint array are set in the inspector; this part has no
 * logic.
 */
using UnityEngine;

public partial class OodamaManager
{
    [SerializeField] GameObject StartTrigger;

    //[0]プレイヤー、[1]以降は他の参加者のスタート位置
    [SerializeField] GameObject[] StartPoint;

    [SerializeField] GameObject Bomb;
}
