/*
 * Empty component class declaring no members or behaviour.
 */
using UnityEngine;


public class Kaban : MonoBehaviour
{

}
