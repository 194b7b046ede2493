/*
 * Each physics step, aims the main camera at target and lerps it toward target plus Zoom_offset by
 * speed times frame time.
 */
using UnityEngine;

public partial class CameraLookAtTargetFreeze : MonoBehaviour {
    public Transform target;
    public float speed = 0.5f;
    public bool ZoomTarget = true;
    void Start () {
     
    }
     void FixedUpdate (){
        Camera.main.transform.LookAt(target);
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, target.position + Zoom_offset, speed * Time.deltaTime);
    }
}
