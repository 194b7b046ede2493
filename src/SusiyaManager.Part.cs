/*
 * Holds the IppeiObj object set in the inspector.
 */
using UnityEngine;

public partial class SusiyaManager
{
    [SerializeField] GameObject IppeiObj;
}
