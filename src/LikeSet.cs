/*
 * On Awake, writes Like, cast to short, into this character's Likability at TargetID.
 */
using UnityEngine;

public class LikeSet : MonoBehaviour
{
    [SerializeField]
    private int TargetID;
    [SerializeField]
    private int Like;

    void Awake()
    {
        GetComponent<CharacterStatus>().Likability[TargetID] = (short)Like;
    }
}
