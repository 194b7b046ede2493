/*
 * A town traffic car: while enabled it drives round its way points in order, speeding up to
 * MaxSpeed (km/h). It is switched off while the player drives the car, and ResetSpeed makes it
 * start again from a standstill.
 */
using UnityEngine;

public class USR_AICar : MonoBehaviour
{
    [SerializeField] private Transform[] WayPoints;
    [SerializeField] private float MaxSpeed = 30f;
    [SerializeField] private float Acceleration = 10f;
    [SerializeField] private float TurnSpeed = 60f;
    [SerializeField] private float ReachDistance = 3f;

    private int WayPointNum;
    private float CurrentSpeed;

    void Update()
    {
        if (WayPoints == null || WayPoints.Length == 0 || WayPoints[WayPointNum] == null)
        {
            return;
        }
        Vector3 toPoint = WayPoints[WayPointNum].position - transform.position;
        toPoint.y = 0f;
        if (toPoint.magnitude < ReachDistance)
        {
            WayPointNum = (WayPointNum + 1) % WayPoints.Length;
            return;
        }
        Quaternion look = Quaternion.LookRotation(toPoint);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, look, TurnSpeed * Time.deltaTime);
        float step = Acceleration * Time.deltaTime;
        CurrentSpeed = Mathf.Clamp(MaxSpeed, CurrentSpeed - step, CurrentSpeed + step);
        transform.position += transform.forward * (CurrentSpeed / 3.6f) * Time.deltaTime;
    }

    public void ResetSpeed()
    {
        CurrentSpeed = 0f;
    }
}
