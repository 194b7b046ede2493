/*
 * Clears the kick flags on the animator object's CharacterStatus when the animator leaves the
 * state, looking the component up once and reusing it.
 */
using UnityEngine;

public class KickAttackStartEnd : StateMachineBehaviour
{
    CharacterStatus m_CharacterStatus;
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_CharacterStatus == null)
        {
            m_CharacterStatus = animator.transform.gameObject.GetComponent<CharacterStatus>();
        }
        if (m_CharacterStatus != null)
        {
            m_CharacterStatus.isKickAttack = false;
            m_CharacterStatus.isKickHit = false;
        }
        Debug.Log("KickAttackExit");
    }
}
