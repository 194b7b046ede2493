// Stand-in for Edy's Vehicle Physics VehicleController: keeps its input values; no vehicle physics.
using UnityEngine;

namespace EVP
{
    public partial class VehicleController : MonoBehaviour
    {
        public float throttleInput;
    }
}
