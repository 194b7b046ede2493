/*
 * Shows or hides Obj as a collider tagged Player enters and leaves. Start can hide Obj first, so
 * it begins hidden.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class EnterVisibleTrigger : MonoBehaviour
{
    public bool OnStartVisible; //trueでOnにしてから始める // 初期EnableにするかDisableにするか
    /// <summary>
    /// By the code, false shows Obj on entry and hides it on exit, and true does the reverse.
    /// </summary>
    public bool UnVisible; //trueで見えるようになる。 falseで見えなくなる


    void Start()
    {
        //プレイヤーが決め打ちができないオブジェには使わない
        if (OnStartVisible == false)
        {
            Obj.SetActive(false);
        }
    }
    //検知した相手がドアRayCheckタグなら中に侵入した時、そのまたは触った時もONになるためプレイヤーかどうかをチェック
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Obj.SetActive(!UnVisible);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            Obj.SetActive(UnVisible);
        }
    }

}
