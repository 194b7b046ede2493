// Stand-in for UnityEngine.AI: a NavMeshAgent that walks straight toward its destination at its speed; NavMesh.SamplePosition answers with the point itself.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = sourcePosition;
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public bool updateRotation = true;
        private bool m_HasPath;
        private bool m_Stopped;
        private bool m_Placed;
        private Vector3 m_Destination;
        private Vector3 m_Position;
        private Vector3 m_Velocity;
        private Vector3 m_LastWritten;

        private Vector3 SimPosition
        {
            get
            {
                if (!m_Placed)
                {
                    m_Position = transform.position;
                    m_Placed = true;
                }
                return m_Position;
            }
        }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : SimPosition; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public bool hasPath
        {
            get { return m_HasPath; }
        }

        public bool pathPending
        {
            get { return false; }
        }

        public NavMeshPathStatus pathStatus
        {
            get { return NavMeshPathStatus.PathComplete; }
        }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                if (m_HasPath)
                {
                    p.corners = new Vector3[] { SimPosition, m_Destination };
                }
                return p;
            }
        }

        public bool isStopped
        {
            get { return m_Stopped; }
            set { m_Stopped = value; }
        }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public Vector3 desiredVelocity
        {
            get { return m_Velocity; }
        }

        public Vector3 nextPosition
        {
            get { return SimPosition; }
            set
            {
                m_Position = value;
                m_Placed = true;
            }
        }

        public void ResetPath()
        {
            m_HasPath = false;
            m_Velocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            m_Position = newPosition;
            m_Placed = true;
            transform.position = newPosition;
            m_LastWritten = newPosition;
            m_HasPath = false;
            m_Velocity = Vector3.zero;
            return true;
        }

        private void OnEnable()
        {
            m_Position = transform.position;
            m_LastWritten = m_Position;
            m_Placed = true;
        }

        private void Update()
        {
            if (updatePosition && m_Placed && transform.position != m_LastWritten)
            {
                m_Position = transform.position;
            }
            Vector3 pos = SimPosition;
            m_Velocity = Vector3.zero;
            if (m_HasPath && !m_Stopped)
            {
                Vector3 to = m_Destination - pos;
                float dist = to.magnitude;
                if (dist <= 0.001f)
                {
                    m_HasPath = false;
                }
                else if (dist > stoppingDistance)
                {
                    float move = System.Math.Min(speed * Time.deltaTime, dist - stoppingDistance);
                    Vector3 dir = to / dist;
                    m_Position = pos + dir * move;
                    if (Time.deltaTime > 0f)
                    {
                        m_Velocity = dir * (move / Time.deltaTime);
                    }
                    if (updateRotation && (dir.x != 0f || dir.z != 0f))
                    {
                        transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
                    }
                }
            }
            if (updatePosition)
            {
                transform.position = m_Position;
                m_LastWritten = transform.position;
            }
        }
    }
}
