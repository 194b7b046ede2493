/*
 * A gun of the UFO. After AttackStart it turns its head toward the target at the rotation speed
 * (degrees per second; UFO_AI raises it as the UFO is hurt) and fires a bullet every FireInterval
 * seconds while the head points at the target.
 */
using UnityEngine;

public class SimpleTurret : MonoBehaviour
{
    [SerializeField] private Transform Head;
    [SerializeField] private Transform Muzzle;
    [SerializeField] private GameObject Bullet;
    [SerializeField] private float BulletSpeed = 30f;
    [SerializeField] private float FireInterval = 1f;
    [SerializeField] private float AimAngle = 10f;

    private float RotationSpeed = 20f;
    private Transform Target;
    private float FireTime;

    public void SetRotationSpeed(int speed)
    {
        RotationSpeed = speed;
    }

    public void AttackStart(Transform target)
    {
        Target = target;
        FireTime = 0f;
    }

    void Update()
    {
        if (Target == null)
        {
            return;
        }
        Transform head = Head != null ? Head : transform;
        Vector3 toTarget = Target.position - head.position;
        if (toTarget == Vector3.zero)
        {
            return;
        }
        Quaternion look = Quaternion.LookRotation(toTarget);
        if (Head != null)
        {
            Head.rotation = Quaternion.RotateTowards(Head.rotation, look, RotationSpeed * Time.deltaTime);
        }

        FireTime -= Time.deltaTime;
        if (FireTime > 0f || Bullet == null)
        {
            return;
        }
        if (Head != null && Quaternion.Angle(Head.rotation, look) > AimAngle)
        {
            return;
        }
        FireTime = FireInterval;
        Vector3 pos = Muzzle != null ? Muzzle.position : head.position;
        GameObject bullet = Instantiate(Bullet, pos, look);
        bullet.SetActive(true);
        Rigidbody rb = bullet.GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.velocity = look * Vector3.forward * BulletSpeed;
        }
    }
}
