using UnityEngine;

public partial class SwanManager
{
    //スワンボート
    [SerializeField] GameObject[] SwanS;
}
