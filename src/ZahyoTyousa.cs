/*
 * Writes this object's world position to the log every frame.
 */
using UnityEngine;

public class ZahyoTyousa : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        Debug.Log("Pos=" + transform.position);  
    }
}
