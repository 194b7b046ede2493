using UnityEngine;

public partial class ShopDestroyTrigger
{
    //店員
    [SerializeField] GameObject[] Clerk;
}
