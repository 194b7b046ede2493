/*
 * Clerk and GaObj are set in the inspector; GaS starts as an empty list, never null.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GaAI_GotoPoints
{
    //店員
    [SerializeField] GameObject Clerk;

    //ガの元と、出したガ
    [SerializeField] GameObject GaObj;
    List<GameObject> GaS = new List<GameObject>();
}
