/*
 * TeddyB and TeddyP are set in the inspector; TeddyBs and TeddyPs have no initializer, so they
 * stay null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Event_TeddyShowBegin
{
    //テディの元と、出したテディ
    [SerializeField] GameObject TeddyB;
    [SerializeField] GameObject TeddyP;
    List<GameObject> TeddyBs;
    List<GameObject> TeddyPs;
}
