/*
 * Holds the UFO object and the robots spawned by the UFO.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class UFOManager
{
    [SerializeField] GameObject UFOObj;

    //UFOが出したロボット
    List<GameObject> RobotS = new List<GameObject>();
}
