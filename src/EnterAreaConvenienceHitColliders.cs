/*
 * Sets a SystemManager flag true while a non-trigger collider tagged Player is inside and false
 * when it leaves. num selects the flag: 1 and 2 each map to one flag, and any other value changes
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAreaConvenienceHitColliders : MonoBehaviour
{
    //数字は全部違うように（他のスクリプトでこのエリアを見えなくさせるために番号付ける）
    public int num = 1;

    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider collider)
    {
        // Trigger colliders on the player are ignored, so only its solid body counts.
        if (collider.tag == "Player" && !collider.isTrigger)
        {
            //player の周りのオブジェの明示区域の制限チェック
            if (num == 1) SystemManager.Visible_ConvenienceSyohinCollHit1 = true;
            if (num == 2) SystemManager.Visible_ConvenienceSyohinCollHit2 = true;
            // The log is written only on entry and only for the matching tag.
            Debug.Log("コンビニ付近_hit" + num);
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player" && !collider.isTrigger)
        {
            //player の周りのオブジェの明示区域の制限チェック
            if (num == 1) SystemManager.Visible_ConvenienceSyohinCollHit1 = false;
            if (num == 2) SystemManager.Visible_ConvenienceSyohinCollHit2 = false;
        }
    }
}
