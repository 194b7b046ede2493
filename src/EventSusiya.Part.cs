/*
 * Declares the parts of one set as private GameObject fields that Unity serializes and shows in
 * the inspector, SusiSetAll first; this part holds no logic.
 */
using UnityEngine;

public partial class EventSusiya
{
    //寿司のセット
    [SerializeField] GameObject SusiSetAll;
    [SerializeField] GameObject SusiSet_Susigeta;
    [SerializeField] GameObject SusiSet_Susi;
    [SerializeField] GameObject SusiSet_TokuJou;
    [SerializeField] GameObject SusiSet_Jou;
    [SerializeField] GameObject SusiSet_Nami;
    [SerializeField] GameObject SusiSet_WasabiYama;
    [SerializeField] GameObject SusiSet_WasabiGunkan;
    [SerializeField] GameObject SusiSet_SakanaHone;
}
