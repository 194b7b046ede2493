/*
 * Sets one slot of the shared SystemManager.Visible_SchlTyurinCollHits array true while a collider
 * tagged Player is inside and false when it leaves. The slot is chosen by num.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAreaSchlTyurinUnVisibleHitColliders : MonoBehaviour
{
    //数字は全部違うように（他のスクリプトでこのエリアを見えなくさせるために番号付ける）
    public int num = 0;

    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_SchlTyurinCollHits[num] = true;
            Debug.Log("学校の外塀_hit" + num);
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
            //player の周りのオブジェの明示区域の制限チェック
            SystemManager.Visible_SchlTyurinCollHits[num] = false;
        }
    }

}
