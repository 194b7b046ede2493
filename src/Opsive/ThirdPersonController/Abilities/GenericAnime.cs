/*
 * Plays a named animation on the whole body or the upper body only: reactions, gestures, poses,
 * eating and dancing. RigidbodyCharacterController.TryStartGenericAnime hands it the states with
 * SetState and starts it; the animation's end event (CharacterStatus.OnGenericAnimeEnd) or
 * TryStopGenericAnime stops it. An empty base state leaves the lower body to the other abilities.
 */
namespace Opsive.ThirdPersonController.Abilities
{
    public class GenericAnime : Ability
    {
        private string m_BaseState = string.Empty;
        private string m_UpperState = string.Empty;

        public void SetState(string baseState, string upperState)
        {
            m_BaseState = baseState ?? string.Empty;
            m_UpperState = upperState ?? string.Empty;
        }

        public string GetUpperState()
        {
            return m_UpperState;
        }

        public override bool CanStartAbility()
        {
            return m_BaseState != string.Empty || m_UpperState != string.Empty;
        }

        public override string GetDestinationState(int layer)
        {
            if (layer == m_AnimatorMonitor.BaseLayerIndex)
            {
                return m_BaseState;
            }
            if (layer == m_AnimatorMonitor.UpperLayerIndex)
            {
                return m_UpperState;
            }
            return string.Empty;
        }
    }
}
