using UnityEngine;

public partial class SusiEatTrigger
{
    //食べる寿司
    [SerializeField] GameObject SushiObj;
}
