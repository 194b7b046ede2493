/*
 * Turns this UI element toward the main camera every frame, and does nothing while no main camera
 * exists.
 */
using UnityEngine;

public class CanvasObjRotate : MonoBehaviour {
   
    private RectTransform myRectTfm;

    void Start () {
        myRectTfm = GetComponent<RectTransform>();
    }

    void Update () {
        if(Camera.main != null){
          myRectTfm.LookAt(Camera.main.transform);
        }
    }
}
