/*
 * Only logs when a collider tagged Player enters, with num added to the message. Leaving the
 * trigger has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterAreaSchlGenkanHitColliders : MonoBehaviour
{
    //数字は全部違うように（他のスクリプトでこのエリアを見えなくさせるために番号付ける）
    public int num =1;

    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            Debug.Log("学校玄関付近_hit" + num);
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
        }
    }

}
