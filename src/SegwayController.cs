/*
 * A segway: RidingCharacter is the character standing on it (set by the SegwayRide ability), or
 * null when it is free. A car or bomb that hits the segway throws its rider off.
 */
using UnityEngine;

public class SegwayController : MonoBehaviour
{
    public GameObject RidingCharacter;
}
