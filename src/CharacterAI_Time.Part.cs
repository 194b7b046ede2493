using UnityEngine;

public partial class CharacterAI_Time
{
    public partial class NextMove
    {
        //守る相手
        public GameObject DefendCharacter;

        //行動で使うオブジェクト（板書など）
        public GameObject[] GameObjects;
    }
}
