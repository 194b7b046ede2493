using UnityEngine;

public partial class EnemyReplaceTrigger
{
    //入れ替わる敵
    [SerializeField] GameObject ReplaceEnemy;
}
