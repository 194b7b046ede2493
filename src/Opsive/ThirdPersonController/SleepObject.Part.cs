using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class SleepObject
    {
        //キャラクターの体型ごとの寝る位置
        List<Vector3> Pos;
    }
}
