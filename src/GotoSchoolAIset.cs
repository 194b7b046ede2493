/*
 * Holds a single CharacterAI_Set reference, allowing only one per GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class GotoSchoolAIset : MonoBehaviour
{
    public CharacterAI_Set GotoSchoolAI;
}
