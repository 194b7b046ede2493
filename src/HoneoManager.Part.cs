/*
 * Holds seven inspector-set GameObject references, paired by name into plain and Freeze variants,
 * plus the bronze and door objects; this part holds no logic.
 */
using UnityEngine;

public partial class HoneoManager
{
    [SerializeField] GameObject HoneoObj;
    [SerializeField] GameObject HoneoFreezeObj;
    [SerializeField] GameObject TyoukokuObj;
    [SerializeField] GameObject TyoukokuFreezeObj;
    [SerializeField] GameObject BronzeObj;
    [SerializeField] GameObject BronzeDoor;
    [SerializeField] GameObject DoorSyodouFuusa;
}
