/*
 * Holds MoneyObj, one GameObject reference set in the inspector; this part has no logic.
 */
using UnityEngine;

public partial class MoneyActiveTrigger
{
    [SerializeField] GameObject MoneyObj;
}
