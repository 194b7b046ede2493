/*
 * The player's action at a spot that offers one: a trigger or a seat sets type (Danberu at the
 * dumbbells, EatSushi at the sushi counter) and the action input starts it; None means nothing is
 * offered and the ability cannot start. While active the upper body plays the action's animation.
 * The animation's end event (CharacterStatus.OnGenericActionEnd / OnAnimeEat) or the end of the
 * sit (StopOnSitEnd) stops it. DisableObject, when set, is taken away (hidden) as the action
 * starts, e.g. the sushi that is eaten.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Opsive.ThirdPersonController.Abilities
{
    public class GenericAction : Ability
    {
        public enum Type { None, Danberu, EatSushi }

        /// <summary>
        /// The action offered here; the triggers and seats set it and set it back to None.
        /// </summary>
        public Type type = Type.None;
        /// <summary>
        /// Set by a seat whose action belongs to the sitting; the seat stops the action when the
        /// character stands up.
        /// </summary>
        public bool StopOnSitEnd = false;
        /// <summary>
        /// An object taken away when the action starts.
        /// </summary>
        public GameObject DisableObject;
        /// <summary>
        /// The label of the indicator; it shows the name of the action offered.
        /// </summary>
        public Text m_text;

        // Upper body animator states and indicator labels, by Type.
        private static readonly string[] StateNames = { "", "danberu", "eat01" };
        private static readonly string[] ActionNames = { "", "ダンベル", "寿司を食べる" };

        public override bool CanStartAbility()
        {
            return enabled && type != Type.None;
        }

        protected override void AbilityStarted()
        {
            base.AbilityStarted();
            if (DisableObject != null)
            {
                DisableObject.SetActive(false);
                DisableObject = null;
            }
        }

        public override string GetDestinationState(int layer)
        {
            if (layer != m_AnimatorMonitor.UpperLayerIndex)
            {
                return string.Empty;
            }
            return StateNames[(int)type];
        }

        /// <summary>
        /// Shows the indicator, with the name of the action offered, only while one is offered.
        /// </summary>
        public override void ChangeIndicator(bool bl)
        {
            bool show = bl && type != Type.None;
            if (m_TextIndicator != null)
            {
                m_TextIndicator.SetActive(show);
            }
            if (m_text != null && show)
            {
                string name = ActionNames[(int)type];
                m_text.text = Localize.Instance != null ? Localize.Instance.FindKey(name) : name;
            }
        }
    }
}
