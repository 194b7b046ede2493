/*
 * Holds two Ranger objects and an Enemy array set in the inspector.
 */
using UnityEngine;

public partial class SentaiManager
{
    [SerializeField] GameObject RangerWhite;
    [SerializeField] GameObject RangerYellow;

    //敵（EnemyTrmsと同じ並び）
    [SerializeField] GameObject[] Enemy;
}
