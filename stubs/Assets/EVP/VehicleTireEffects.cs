// Stand-in for Edy's Vehicle Physics VehicleTireEffects: a component switched on and off; draws no skid marks or smoke.
using UnityEngine;

namespace EVP
{
    public partial class VehicleTireEffects : MonoBehaviour
    {
    }
}
