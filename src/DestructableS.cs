/*
 * Base of the objects that hurt what they run into (CarAttack, BombEnterTrigger). The subclass
 * sets m_DamageAmount and calls Collide from its collision handler: the Health of the struck
 * object (or of its parents) takes the damage from the originator, pushed away from the contact,
 * and the object itself is destroyed when asked.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class DestructableS : MonoBehaviour
{
    [Tooltip("The amount of damage done to the object hit")]
    [SerializeField] protected float m_DamageAmount = 10f;
    [Tooltip("How much force is applied to the object hit")]
    [SerializeField] protected float m_ImpactForce = 5f;

    /// <summary>
    /// The object the damage is credited to (the driver of a car, the bomb itself).
    /// </summary>
    protected GameObject m_Originator;

    protected void Collide(GameObject originator, Transform collisionTransform, Vector3 collisionPoint, Vector3 collisionNormal, bool destroy)
    {
        Health health = collisionTransform.GetComponentInParent<Health>();
        if (health != null && health.enabled)
        {
            health.Damage(m_DamageAmount, collisionPoint, -collisionNormal * m_ImpactForce, 0f, originator, collisionTransform.gameObject);
        }

        if (destroy)
        {
            Destroy(gameObject);
        }
    }
}
