// Stand-in for Simple Waypoint System splineMove: moves its object through the path's points in straight lines at its speed, in the frame loop;
// starts by itself with onStart and raises a waypoint's event on reaching it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public enum LoopType
        {
            none,
            loop
        }

        public PathManager pathContainer;
        public bool onStart;
        public LoopType loopType = LoopType.none;
        public bool moveToPath;
        public float speed = 5f;
        public List<UnityEvent> events = new List<UnityEvent>();

        private Vector3[] points;
        private int next;
        private bool moving;

        private void Start()
        {
            if (onStart)
            {
                StartMove();
            }
        }

        // moveToPath: travel from where the object is to the first point; else start on it.
        public void StartMove()
        {
            moving = false;
            if (pathContainer == null)
            {
                return;
            }
            points = pathContainer.GetPoints();
            if (points.Length == 0)
            {
                return;
            }
            next = 0;
            if (!moveToPath)
            {
                transform.position = points[0];
                next = 1;
            }
            moving = true;
        }

        public void Stop()
        {
            moving = false;
        }

        private void Update()
        {
            float step = speed * Time.deltaTime;
            int guard = 0;
            while (moving && step > 0f && guard++ <= points.Length + 1)
            {
                if (next >= points.Length)
                {
                    if (loopType != LoopType.loop)
                    {
                        moving = false;
                        return;
                    }
                    next = 0;
                }
                Vector3 target = points[next];
                Vector3 to = target - transform.position;
                float dist = to.magnitude;
                if (dist > step)
                {
                    transform.position += to * (step / dist);
                    return;
                }
                transform.position = target;
                step -= dist;
                if (next < events.Count && events[next] != null)
                {
                    events[next].Invoke();
                }
                next++;
            }
        }
    }
}
