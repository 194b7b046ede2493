/*
 * Registers itself as the static Instance, then hides its own object in Awake.
 */
using UnityEngine;

public class CanvasBackToTitle : MonoBehaviour {    
    public static CanvasBackToTitle Instance;     

    void Awake () {
        Instance = this;
        gameObject.SetActive(false);
    }
}
