/*
 * Caches each route's start and end positions in Start, then finds routes that join two points.
 * Lookups compare against this cache, so they only work after Start and only while route points
 * stay where they were.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AI_MovePointManager : MonoBehaviour
{
    #region // MovePointを接続
    [SerializeField]
    MovePoints[] m_movePoints;
    #endregion

    int layerMask;

    int cnt;
    int pi;
    [System.Serializable]
    public class Kyodan
    {
        public Transform[] trm;
    }
    public Transform[] RunawayPoint;
    public Kyodan[] KyodanPosC;
    public Kyodan[] KyodanPosL;
    public Kyodan[] KyodanPosR;
    public Kyodan[] KyodanPosRotate;
    public static AI_MovePointManager Instance;
    void Awake()
    {
        Instance = this;

    }

    void Start()
    {
        layerMask = LayerMask.GetMask("MovePoint");

        for (int pi = 0; pi < m_movePoints.GetLength(0); pi++)
        {
            Transform[] points = m_movePoints[pi].MovePoint;
            Pointlink[pi][0] = points[0].position;
            Pointlink[pi][1] = points[points.GetLength(0) - 1].position;
        }
    }
    /// <summary>
    /// Scans routes in order. The first route whose start equals BeginPoint is added, and the first
    /// whose end equals EndPoint is added and returned. An end match before any begin match returns
    /// that route alone. With no end match, the list holds at most the begin route.
    /// </summary>
    public List<Transform[]> SearchWayPoint(Vector3 BeginPoint, Vector3 EndPoint)
    {
        bool GetBegin = false;
        List<Transform[]> nextPoint = new List<Transform[]>();
        for (int i = 0; i < Pointlink.GetLength(0); i++)
        {
            if (!GetBegin && Pointlink[i][0] == BeginPoint)
            {
                GetBegin = true;
                nextPoint.Add(m_movePoints[i].MovePoint);
            }
            if (EndPoint == Pointlink[i][1])
            {
                nextPoint.Add(m_movePoints[i].MovePoint);
                return nextPoint;
            }
        }
        return nextPoint;
    }
}
