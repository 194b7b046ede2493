/*
 * Draws an editor-only wire sphere, gizmoSize in radius and gizmoColor in tint, at this object.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour
{
    public float gizmoSize = 0.3f;
    public Color gizmoColor = Color.yellow;

    private void OnDrawGizmos()
    {
        Gizmos.color = gizmoColor;
        Gizmos.DrawWireSphere(transform.position, gizmoSize);
    }
}
