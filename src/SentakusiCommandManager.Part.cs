/*
 * Holds the TitleObj object, set in the inspector, for this manager's title display.
 */
using UnityEngine;

public partial class SentakusiCommandManager
{
    [SerializeField] GameObject TitleObj;
}
