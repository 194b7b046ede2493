/*
 * Sets SystemManager.Visible_GymDoor true when a collider tagged Player enters and false when one
 * leaves. No count is kept, so any single Player exit clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAreaGymDoor : MonoBehaviour
{
    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_GymDoor = true;

            Debug.Log("体育館付近");
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_GymDoor = false;
        }
    }

}
