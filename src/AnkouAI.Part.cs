/*
 * Stores the chase target and, after a turn, sends OnAllowGameplayInput true to this object.
 */
using UnityEngine;

public partial class AnkouAI
{
    //追いかける相手
    [SerializeField] GameObject Target;

    //回転し終えた後、止めていた操作入力を戻す
    void CheckComplite()
    {
        Opsive.ThirdPersonController.EventHandler.ExecuteEvent<bool>(gameObject, "OnAllowGameplayInput", true);
    }
}
