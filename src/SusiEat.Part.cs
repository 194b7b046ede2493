using UnityEngine;

public partial class SusiEat
{
    //食べる寿司
    [SerializeField] GameObject Susi;
}
