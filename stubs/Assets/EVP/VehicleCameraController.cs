// Stand-in for Edy's Vehicle Physics VehicleCameraController: keeps its target; does not move the camera.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}
