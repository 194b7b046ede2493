// Stand-in for Edy's Vehicle Physics VehicleAudio: a component switched on and off; plays nothing.
using UnityEngine;

namespace EVP
{
    public class VehicleAudio : MonoBehaviour
    {
    }
}
