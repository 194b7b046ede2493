using UnityEngine;

public partial class SentakuManager
{
    //選択肢のイベントの相手キャラクター
    public GameObject EventChara;

    //選択肢のイベントのオブジェクト
    public GameObject EventObj;
}
