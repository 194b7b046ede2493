/*
 * Deactivates its object on the first Update; on any later activation it only disables itself, so
 * the object stays active.
 */
using UnityEngine;

public class CharacterUnActiveOnStart : MonoBehaviour
{
    private bool Started;

    void Update()
    {
        if (Started)
        {
            enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
            Started = true;
            enabled = false;
        }
    }
}
