/*
 * Left and right jet objects are set in the inspector; the three Vector3 fields are not serialized
 * and read as zero until assigned.
 */
namespace JetPackFireN
{
    using UnityEngine;

    public partial class JetPackFire
    {
        //左右の噴射と、その開始時の位置
        [SerializeField] GameObject jetL;
        [SerializeField] GameObject jetR;
        Vector3 jetLpos;
        Vector3 jetRpos;

        //開始時の位置
        Vector3 m_JetFirePosition;
    }
}
