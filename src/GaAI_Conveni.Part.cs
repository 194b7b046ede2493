/*
 * Holds two inspector-set object references, WingObj and LegObj, with no logic.
 */
using UnityEngine;

public partial class GaAI_Conveni
{
    [SerializeField] GameObject WingObj;
    [SerializeField] GameObject LegObj;
}
