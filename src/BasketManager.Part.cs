using UnityEngine;

public partial class BasketManager
{
    //追加するバスケットボール
    [SerializeField] GameObject BasketBall;
}
