/*
 * Fields for the horse template and the horses created from it.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class RidingClubManager
{
    //馬の元と、出した馬
    [SerializeField] GameObject Horse;
    List<GameObject> HorseS;
}
