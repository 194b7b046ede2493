using System.Collections.Generic;
using UnityEngine;

public partial class PoliceManager
{
    //警官の元と、出した警官
    [SerializeField] GameObject PoliceMan;
    [SerializeField] GameObject PoliceWoman;
    [SerializeField] GameObject PoliceParent;
    List<GameObject> PoliceObjs;

    [SerializeField] GameObject[] PatoCars;

    //追いかける相手
    GameObject Attacker;
}
