using UnityEngine;

public partial class ShoppingTrigger
{
    //店のキャラクター（ChatEventを持つ時）
    public GameObject ShopCharacter;
}
