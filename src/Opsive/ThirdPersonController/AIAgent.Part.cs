/*
 * The game's addition to AIAgent: the object the agent aims and shoots at, set by the character's
 * AI when it attacks (the attacker, or the attacker's chest bone).
 */
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class AIAgent
    {
        public GameObject Target;
    }
}
