using UnityEngine;

public partial class CupDodaiColls
{
    //台に乗っているキャラクター（Hitsの行と同じ並び）
    static GameObject[] hitChara = new GameObject[10];
}
