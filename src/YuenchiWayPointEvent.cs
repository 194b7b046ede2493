/*
 * Snaps a coaster's cars back to their start poses and then restarts them along their splineMove
 * paths. Awake records each car's local position and rotation. OnJetCoasterStop clears the counter
 * and schedules JetCoasterReset, which stops and disables every car's mover and raises
 * JetBoatPositionResetMove. While that flag is set, Update rewrites the recorded poses every frame
 * until the counter reaches 100. It then schedules JetCoasterPlay ten seconds later to re-enable
 * and start the movers.
 */
using UnityEngine;
using SWS;

public partial class YuenchiWayPointEvent : MonoBehaviour
{
    public Transform[] JetBoatTransform = null;
    private Quaternion[] m_JetRotate = null;
    public bool JetBoatPositionResetMove;
    private int JetBoatPositionReadyCnt;

    /// <summary>
    /// All four arrays hold six slots and are matched by index, so car n always uses pose n.
    /// </summary>
    public YuenchiWayPointEvent()
    {
        JetBoat = new GameObject[6];
        JetBoatTransform = new Transform[6];
        m_JetPos = new Vector3[6];
        m_JetRotate = new Quaternion[6];
    }

    void Awake()
    {
        for(int nCount = 0; nCount < JetBoat.GetLength(0); nCount++)
        {
            // Recording stops at the first empty slot, and any later cars keep the default pose of
            // zero position and zero quaternion.
            if( JetBoat[nCount] == null)
            {
                break;
            }
            if(JetBoat[nCount].transform == null)
            {
                break;
            }
            m_JetPos[nCount] = JetBoat[nCount].transform.localPosition;
            m_JetRotate[nCount] = JetBoat[nCount].transform.localRotation;
        }

    }

    public void OnJetCoasterStop()
    {
        // The counter must be cleared here, or a second stop would end the snapping at once.
        JetBoatPositionReadyCnt = 0;
        //setting position
        Invoke("JetCoasterReset", 0.0f);
    }

    public void JetCoasterReset()
    {
        //setting position
        JetBoatPositionResetMove = true;
        for (int nCount = 0; nCount < JetBoat.GetLength(0); nCount++)
        {
            if (JetBoat[nCount] == null)
            {
                continue;
            }
            JetBoat[nCount].GetComponent<splineMove>().Stop();
            // With the mover stopped and disabled, the poses written in Update decide where each
            // car stands.
            JetBoat[nCount].GetComponent<splineMove>().enabled = false;
        }
    }

    public void JetCoasterPlay()
    {
        for (int nCount = 0; nCount < JetBoat.GetLength(0); nCount++)
        {
            if (JetBoat[nCount] == null)
            {
                continue;
            }
            JetBoat[nCount].GetComponent<splineMove>().enabled = true;
            // With moveToPath set, each car travels from its current pose to the path start before
            // it follows the path.
            JetBoat[nCount].GetComponent<splineMove>().moveToPath = true;
            JetBoat[nCount].GetComponent<splineMove>().StartMove();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (JetBoatPositionResetMove)
        {
            for (int nCount = 0; nCount < JetBoat.GetLength(0); nCount++)
            {
                if (JetBoat[nCount] == null)
                {
                    continue;
                }
                JetBoat[nCount].transform.localRotation = m_JetRotate[nCount];
                JetBoat[nCount].transform.localPosition = m_JetPos[nCount];
                // The counter goes up once per car per frame, so with six cars it reaches 100 on
                // the 17th frame (16 × 6 = 96, then four more).
                JetBoatPositionReadyCnt++;
                if (JetBoatPositionReadyCnt >= 100 && JetBoatPositionResetMove)
                {
                    JetBoatPositionResetMove = false;
                    Invoke("JetCoasterPlay", 10.0f);
                }
            }
        }
    }

}
