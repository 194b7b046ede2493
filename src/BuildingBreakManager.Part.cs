using System.Collections.Generic;
using UnityEngine;

public partial class BuildingBreakManager
{
    //壊した時に出てくるキャラクター
    [SerializeField] GameObject CharaObj;

    //出したキャラクター（終了時に削除）
    List<GameObject> DestroyObj;
}
