/*
 * Sets SystemManager.Visible_Tosyo2F true when a collider tagged Player enters and false when one
 * leaves. No count is kept, so any single Player exit clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAreaSchl2F4 : MonoBehaviour
{
    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_Tosyo2F = true;

            Debug.Log("2F図書室付近");
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_Tosyo2F = false;
        }
    }

}
