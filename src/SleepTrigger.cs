/*
 * Offers the SleepObject on this same GameObject to a player character entering the trigger, and
 * withdraws it on exit unless that character's sleep ability is active.
 */
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;


// 寝ている動作のトリガー用
public class SleepTrigger : MonoBehaviour
{
    public Opsive.ThirdPersonController.SleepObject m_SleepObject;

    void Awake()
    {
        // Replaces any inspector-assigned value with the SleepObject on this GameObject, which is
        // null if there is none.
        m_SleepObject = GetComponent<Opsive.ThirdPersonController.SleepObject>();
    }

    void OnTriggerEnter(Collider other)
    {
        //キャラクタだったら
        if (other.tag == "Player")
        {
            if (other.isTrigger == false)
            {

                //プレイヤーだったらダミーではない
                if (other.name.IndexOf("Dummy") == -1)
                {
                    // Colliders pass only if tagged Player, not triggers, and without "Dummy" in
                    // the name; characters lacking a Sleep component on the collider's GameObject
                    // are ignored.
                    Sleep sleep = other.GetComponent<Sleep>();
                    if (sleep == null) { return; }
                    Debug.Log("other name=" + other.name);
                    //自動で座る
                    sleep.SetSleepObject(m_SleepObject);
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        //キャラクタだったら
        if (other.tag == "Player")
        {
            if (other.isTrigger == false)
            {

                //プレイヤーだったらダミーではない
                if (other.name.IndexOf("Dummy") == -1)
                {
                    Sleep sleep = other.GetComponent<Sleep>();
                    if (sleep == null) { return; }
                    Debug.Log("other name=" + other.name);
                    // An active sleep keeps its object, so leaving the volume mid-sleep does not
                    // drop it.
                    if (sleep.IsActive == false)
                    {
                        sleep.SetSleepObject(null);
                    }
                }
            }
        }
    }
}
