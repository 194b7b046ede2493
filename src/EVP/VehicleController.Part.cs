using UnityEngine;

namespace EVP
{
    public partial class VehicleController : MonoBehaviour
    {
        //壊れた車 CarHealthが破壊で立てて、Healで下ろす。立っている間は乗れない
        public bool BrokenFlag = false;
    }
}
