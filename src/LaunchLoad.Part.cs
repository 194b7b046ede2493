/*
 * Holds inspector-set references: loadUI and the LocalizeText array, whose slots are fixed by
 * index.
 */
using UnityEngine;

public partial class LaunchLoad
{
    [SerializeField] GameObject loadUI;

    //[0]日本語 [1]その他の言語
    [SerializeField] GameObject[] LocalizeText;
}
