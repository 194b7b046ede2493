/*
 * Marks the player's own car: a wrecked car carrying it stays in the town instead of being hidden
 * (CarHealth).
 */
using UnityEngine;

public class IsMyCar : MonoBehaviour
{
}
