using UnityEngine;

public partial class TalkManager
{
    [SerializeField] GameObject OtherButton;

    //話し相手
    GameObject g_chara;
}
