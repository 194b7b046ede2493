// Stand-in for Simple Waypoint System PathManager/BezierPathManager: a path is its waypoints, or else its child transforms in order.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        internal Vector3[] GetPoints()
        {
            Transform[] list = waypoints;
            if (list == null || list.Length == 0)
            {
                list = new Transform[transform.childCount];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = transform.GetChild(i);
                }
            }
            Vector3[] points = new Vector3[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                points[i] = list[i].position;
            }
            return points;
        }
    }

    public class BezierPathManager : PathManager
    {
    }
}
