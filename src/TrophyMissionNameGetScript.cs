/*
 * An empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyMissionNameGetScript : MonoBehaviour
{
}
