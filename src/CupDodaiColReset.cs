/*
 * Clears the shared platform tracking for whatever collides with this object.
 */
using UnityEngine;

public class CupDodaiColReset : MonoBehaviour
{

    void OnCollisionEnter(Collision col)
    {
        CupDodaiColls.Reset(col);
    }
}
