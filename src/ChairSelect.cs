/*
 * Names the chair a character sits on for its club activity (CharacterAI, MoveMode.SitClubSeat).
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class ChairSelect : MonoBehaviour
{
    public SitObject ClubChair;
}
