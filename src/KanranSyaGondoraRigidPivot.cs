/*
 * Declares only empty methods, so it does no work at runtime.
 */
using UnityEngine;

public class KanranSyaGondoraRigidPivot : MonoBehaviour
{
    void start()
    {

    }
    void Update()
    {

    }


}
