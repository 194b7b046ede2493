/*
 * Draws a tracer as a two-point line from this object's position to a hit point, then schedules
 * the object's removal through ObjectPool.Destroy. Awake must run before Initialize, because
 * Initialize uses the cached transform and LineRenderer.
 */
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public class Tracer : MonoBehaviour
    {
        [Tooltip("The amount of time that the tracer is visible for")]
        [SerializeField] protected float m_VisibleTime = 0.05f;

        private Transform m_Transform;
        private LineRenderer m_LineRenderer;

        private void Awake()
        {
            m_Transform = transform;
            m_LineRenderer = GetComponent<LineRenderer>();
        }

        private void DestroyObject()
        {
            ObjectPool.Destroy(gameObject);
        }

        public void Initialize(Vector3 hitPoint)
        {
            // The line just connects the tracer starting and ending points.
            m_LineRenderer.SetPosition(0, m_Transform.position);
            m_LineRenderer.SetPosition(1, hitPoint);

            // The line stays visible for m_VisibleTime seconds (0.05 by default) before
            // DestroyObject runs.
            Scheduler.Schedule(m_VisibleTime, DestroyObject);
        }
    }
}
