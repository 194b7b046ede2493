using UnityEngine;

public partial class IsRendered
{
    //キャラクター（Animatorのあるオブジェクト）
    public GameObject m_Character;
}
