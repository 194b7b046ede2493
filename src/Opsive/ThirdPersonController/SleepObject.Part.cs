/*
 * Holds per-body-type sleep positions; ResetSleeping sets every entry of the Sleeping array to
 * false, so every bed slot reads as free.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class SleepObject
    {
        //キャラクターの体型ごとの寝る位置
        List<Vector3> Pos;

        //起きたらベッドを空ける（寝ている人は毎フレームGetSitPositionで取り直す）
        public void ResetSleeping()
        {
            for (int i = 0; i < Sleeping.Length; i++)
            {
                Sleeping[i] = false;
            }
        }
    }
}
