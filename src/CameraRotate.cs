/*
 * Orbits the camera around its parent's position each physics step, turning about world up for
 * horizontal input and about its own right axis for vertical input.
 */
using UnityEngine;

public partial class CameraRotate : MonoBehaviour
{
    void Start()
    {
    }

    void FixedUpdate()
    {
        // targetの位置のY軸を中心に、回転させる

        targetPos = transform.parent.transform.position;
        float rotate_x = ControlFreak2.CF2Input.GetAxis("Mouse X");
        float rotate_y = ControlFreak2.CF2Input.GetAxis("Mouse Y");

        if (rotate_x != 0f || rotate_y != 0f)
        {
            transform.RotateAround(targetPos, Vector3.up, rotate_x * Time.deltaTime * 50f);

            transform.RotateAround(targetPos, transform.right, -rotate_y * Time.deltaTime * 50f);
        }
    }
}
