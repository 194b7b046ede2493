/*
 * Relays trigger events from a child collider to the CharacterAI in its parents and picks the
 * handler by triggerType. Awake caches the parent CharacterAI and CharacterStatus. Enter events
 * are taken only from non-trigger colliders tagged Player, while exit events come from any
 * non-trigger collider.
 */
using UnityEngine;

public class CharacterAI_SubTrigger : MonoBehaviour
{
    /// <summary>
    /// 当たり判定のタイプ
    /// </summary>
    public enum TriggerType
    {
        Small,
        Middle,
        Big,
        Other,
    }

    /// <summary> このコライダーの当たり判定 </summary>
    public TriggerType triggerType;

    /// <summary> 親スクリプト </summary>
    [SerializeField]
    private CharacterAI m_CharacterAI;

    [SerializeField]
    private CharacterStatus m_CharacterStatus;

    private void Awake()
    {
        m_CharacterAI = GetComponentInParent<CharacterAI>();
        m_CharacterStatus = GetComponentInParent<CharacterStatus>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.isTrigger || col.tag != "Player") { return; }

        if (triggerType == TriggerType.Small)
        {
            m_CharacterAI.OnTriggerEnterSmall(col);
        }
        if (triggerType == TriggerType.Middle)
        {
            m_CharacterAI.OnTriggerEnterMiddle(col);
        }
        if (triggerType == TriggerType.Big)
        {
        }
        // Every accepted enter, including Big and Other, deactivates this GameObject, so it reacts
        // to no further enters until something enables it again.
        gameObject.SetActive(false);
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.isTrigger) { return; }

        if (triggerType == TriggerType.Small)
        {
            m_CharacterAI.OnTriggerExitSmall(col);
        }
        if (triggerType == TriggerType.Middle)
        {
            m_CharacterAI.OnTriggerExitMiddle(col);
        }
        if (triggerType == TriggerType.Big)
        {
            m_CharacterAI.OnTriggerExitBig(col);
        }
    }
}
