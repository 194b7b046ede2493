using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class SitObject
    {
        //キャラクターの体型ごとの座る位置の補正
        List<Vector3> Pos;

        //SitPointsの開始時の位置
        Vector3[] SitPointsBU;
    }
}
