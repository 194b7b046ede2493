/*
 * Holds Moneys, a GameObject array set in the inspector; this part has no logic.
 */
using UnityEngine;

public partial class MoneyActiveManager
{
    [SerializeField] GameObject[] Moneys;
}
