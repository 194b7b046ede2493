/*
 * Sets SystemManager.Visible_Seitokai3F true while a collider tagged MainCamera is inside, not one
 * tagged Player, and false when it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAreaSchl3F1 : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        // The camera's collider must carry the MainCamera tag for this trigger to react.
        if (collider.tag == "MainCamera")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_Seitokai3F = true;

            Debug.Log("3階生徒会室付近");
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "MainCamera")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_Seitokai3F = false;
        }
    }

}
