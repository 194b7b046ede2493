using UnityEngine;

public partial class CameraRotate
{
    //回転の中心（親の位置）
    Vector3 targetPos;
}
