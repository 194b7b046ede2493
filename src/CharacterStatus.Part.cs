/*
 * Adds position, rotation, head and high-poly offset fields, a give target, an item to delete
 * later, and four head-mark objects.
 */
using UnityEngine;

public partial class CharacterStatus
{
    //位置と向き
    public Vector3 Position;
    public Quaternion Rotation;

    //顔の位置
    public Vector3 HeadPos;

    //ハイポリモデルに変更した時の補正位置
    Vector3 PosH;

    //渡す相手
    public GameObject GiveChara;

    //手に持っていて、後で消すアイテム
    GameObject DeleteItem;

    //頭の上のマーク
    GameObject m_ParticleArrowUp;
    GameObject m_ParticleArrowDown;
    GameObject m_ParticleMarkFaceSmile;
    GameObject m_ParticleMarkFaceAngry;
}
