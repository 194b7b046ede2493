/*
 * Fields of a speech-bubble UI: the character it follows, an offset from that character, and the
 * Jimaku object with its position.
 */
namespace Opsive.ThirdPersonController.UI
{
    using UnityEngine;

    public partial class ChatHP_UI
    {
        //表示するキャラクター
        public GameObject m_Character;

        //キャラクターの位置からのずれ
        public Vector3 offset;

        //字幕と、その表示位置
        [SerializeField] GameObject Jimaku;
        Vector3 JimakuPosition;
    }
}
