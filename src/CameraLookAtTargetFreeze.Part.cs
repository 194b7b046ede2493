using UnityEngine;

public partial class CameraLookAtTargetFreeze
{
    //ターゲットからのカメラ位置
    public Vector3 Zoom_offset;
}
