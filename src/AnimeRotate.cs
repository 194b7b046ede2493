/*
 * Turns its object around a local axis at speed degrees per second (amusement rides). It is
 * switched off while not visible (IsRenderEnableON); YuenchiSwitchSpeedTrigger changes speed.
 */
using UnityEngine;

public class AnimeRotate : MonoBehaviour
{
    public float speed = 10f;
    [SerializeField]
    private Vector3 axis = Vector3.up;

    void Update()
    {
        transform.localRotation = transform.localRotation * Quaternion.Euler(axis * speed * Time.deltaTime);
    }
}
