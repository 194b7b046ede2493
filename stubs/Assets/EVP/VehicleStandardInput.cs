// Stand-in for Edy's Vehicle Physics VehicleStandardInput: a component switched on and off; reads no input.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
    }
}
