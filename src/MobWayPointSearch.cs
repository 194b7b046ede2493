/*
 * Points this object's splineMove at the BezierPathManager on the scene object named "SchoolIN1",
 * then starts a single pass along it, without looping, at speed 3.
 */
using Opsive.ThirdPersonController;
using SWS;
using UnityEngine;

public class MobWayPointSearch : MonoBehaviour
{
    splineMove m_splineMove;
    void Start()
    {
        m_splineMove = GetComponent<splineMove>();
    }
    public void NextWayPoint()
    {
        m_splineMove.pathContainer = GameObject.Find("SchoolIN1").GetComponent<BezierPathManager>();
        m_splineMove.loopType = splineMove.LoopType.none;
        m_splineMove.moveToPath = true;
        m_splineMove.speed = 3;
        m_splineMove.StartMove();

    }
}
