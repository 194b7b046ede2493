using UnityEngine;

public partial class ItemSub
{
    //アイテムのカバー（取ると消す）
    [SerializeField] GameObject CoverObj;
}
