using UnityEngine;

public partial class EnemyHitTrigger
{
    //当たっている敵（EnemyName・EnemyTagと同じ並び）
    public GameObject[] Enemy = new GameObject[6];
}
