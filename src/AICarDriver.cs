/*
 * Drives an AI car toward the target of its AgentController: it turns toward the target, speeds up
 * to MaxSpeed and brakes to a stop within StopDistance of it, or when the agent is off or has no
 * target. Speeds are in km/h; GetCurrentSpeed tells CarAttack whether a hit was at speed.
 */
using UnityEngine;

public class AICarDriver : MonoBehaviour
{
    [SerializeField] private float MaxSpeed = 60f;
    [SerializeField] private float Acceleration = 20f;
    [SerializeField] private float TurnSpeed = 90f;
    [SerializeField] private float StopDistance = 8f;

    private float CurrentSpeed;
    private AgentController m_AgentController;

    void Awake()
    {
        m_AgentController = GetComponent<AgentController>();
    }

    void OnDisable()
    {
        CurrentSpeed = 0f;
    }

    void Update()
    {
        float wantSpeed = 0f;
        Transform target = (m_AgentController != null && m_AgentController.enabled) ? m_AgentController.target : null;
        if (target != null)
        {
            Vector3 toTarget = target.position - transform.position;
            toTarget.y = 0f;
            if (toTarget.magnitude > StopDistance)
            {
                wantSpeed = MaxSpeed;
                Quaternion look = Quaternion.LookRotation(toTarget);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, look, TurnSpeed * Time.deltaTime);
            }
        }
        float step = Acceleration * Time.deltaTime;
        CurrentSpeed = Mathf.Clamp(wantSpeed, CurrentSpeed - step, CurrentSpeed + step);
        transform.position += transform.forward * (CurrentSpeed / 3.6f) * Time.deltaTime;
    }

    public float GetCurrentSpeed()
    {
        return CurrentSpeed;
    }
}
