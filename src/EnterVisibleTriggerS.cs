/*
 * Shows or hides every object in Objs together as the player's non-trigger collider enters and
 * leaves. Start can hide them all first.
 */
using UnityEngine;
using UnityEngine.UI;

//複数のオブジェクトを消す、表示するトリガーに使いました。
public partial class EnterVisibleTriggerS : MonoBehaviour
{
    public bool OnStartVisible; //trueでOnにしてから始める
    /// <summary>
    /// By the code, false shows the objects on entry and hides them on exit, and true does the
    /// reverse.
    /// </summary>
    public bool UnVisible; //trueで見えるようになる。 falseで見えなくなる

    void Start()
    {
        //プレイヤーが決め打ちができないオブジェには使わない
        if (OnStartVisible == false)
        {
            // Every element is dereferenced, so an empty slot in Objs would throw here and in the
            // triggers.
            for (int i = 0; i < Objs.GetLength(0); i++)
            {
                Objs[i].SetActive(false);
            }
        }
    }

    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider col)
    {
        // Trigger colliders tagged Player are ignored, so only the player's solid collider
        // switches the objects.
        if (col.tag == "Player" && col.isTrigger == false)
        {
            for (int i = 0; i < Objs.GetLength(0); i++)
            {
                Objs[i].SetActive(!UnVisible);
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player" && col.isTrigger == false)
        {
            for (int i = 0; i < Objs.GetLength(0); i++)
            {
                Objs[i].SetActive(UnVisible); //この部分のtrueが非表示だった時の名残。
            }
        }
    }
}
