using UnityEngine;

public partial class CharaMakeTPCManager
{
    //キャラクター番号ごとの作成済みキャラクター
    public GameObject[] Characters;
}
