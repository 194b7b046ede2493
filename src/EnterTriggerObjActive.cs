/*
 * Switches obj to In_Active when a collider tagged Player enters and to the opposite state when
 * one leaves. The In and Exit flags can turn off either reaction.
 */
using UnityEngine;
using UnityEngine.UI;


//トリガーに侵入したらターゲットがアクティブ化,出たらターゲットが非アクティブ化
public partial class EnterTriggerObjActive : MonoBehaviour
{
    public bool In = true;
    public bool Exit = true;
    /// <summary>
    /// Example: with In_Active false, entering hides obj and leaving shows it.
    /// </summary>
    public bool In_Active = true;

    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && In)
        {
            obj.SetActive(In_Active);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player" && Exit)
        {
            obj.SetActive(!In_Active);
        }
    }

}
