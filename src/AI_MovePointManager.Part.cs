/*
 * Lazily allocates a start point and an end point for each entry of m_movePoints.
 */
using UnityEngine;

public partial class AI_MovePointManager
{
    //各MovePointsの始点[0]と終点[1]。初回参照時にMovePointsの数だけ用意する
    Vector3[][] pointlink;
    Vector3[][] Pointlink
    {
        get
        {
            // The size comes from m_movePoints.Length on first read only; four move points give
            // four pairs of zero vectors.
            if (pointlink == null)
            {
                pointlink = new Vector3[m_movePoints.Length][];
                for (int i = 0; i < pointlink.Length; i++)
                {
                    pointlink[i] = new Vector3[2];
                }
            }
            return pointlink;
        }
    }
}
