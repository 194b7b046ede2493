/*
 * Offers a chosen SitObject to a player character entering this trigger, and withdraws it on exit
 * unless the character is already sitting.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;

public class SitTrigger : MonoBehaviour
{

    // Sitting Script
    [SerializeField] SitObject Sitobj;

    /// <summary>
    /// Only non-trigger colliders tagged Player with no "Dummy" in their name count. Sit must be on
    /// the collider's own GameObject, as GetComponent's result is used unchecked.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //キャラクタだったら
        if (other.tag == "Player")
        {
            if (other.isTrigger == false)
            {
                //プレイヤーだったらダミーではない
                if(other.name.IndexOf("Dummy") == -1)
                {
                    Debug.Log("other name=" + other.name);
                    //自動で座る
                    other.GetComponent<Sit>().SetSitObject(Sitobj);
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
                    Sit sitact = other.GetComponent<Sit>();
                    Debug.Log("other name=" + other.name);
                    // While the sit ability is active the object is kept, so leaving the volume
                    // mid-sit does not drop it.
                    if (sitact.IsActive == false)
                    {
                        sitact.SetSitObject(null);
                    }
                }
            }
        }
    }
}
