// Stand-in for Edy's Vehicle Physics VehicleDamage: no mesh damage is modelled, so Repair has nothing to undo.
using UnityEngine;

namespace EVP
{
    public class VehicleDamage : MonoBehaviour
    {
        public void Repair()
        {
        }
    }
}
