/*
 * Relays kick contacts to the parent CharacterStatus. Awake registers this object's collider as
 * KickColliderR when the object has a CapsuleCollider. Collisions only count while isKickAttack is
 * set, and each one stores the collision and calls Kick.
 */
using UnityEngine;

public class KickAttackHitCollider : MonoBehaviour
{
    [SerializeField]
    CharacterStatus m_CharacterStatus;

    void Awake()
    {
        m_CharacterStatus = GetComponentInParent<CharacterStatus>();
        if (gameObject.HasComponent<CapsuleCollider>())
        {
            m_CharacterStatus.KickColliderR = GetComponent<Collider>();
        }
        if (m_CharacterStatus == null)
        {
            Debug.Log("CharacterStatus 取得失敗");
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (m_CharacterStatus.isKickAttack)
        {
            m_CharacterStatus.isKickHit = true;
            m_CharacterStatus.KickCol = collision;
            m_CharacterStatus.Kick();
        }
    }
}
