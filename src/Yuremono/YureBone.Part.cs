/*
 * Sway state for one bone: axis, current and previous tip positions, and a constant force.
 */
using UnityEngine;

namespace Yuremono
{
    public partial class YureBone
    {
        //ボーンから子への向き（ローカル）
        private Vector3 boneAxis;

        //先端の現在と前回の位置
        private Vector3 currTipPos;
        private Vector3 prevTipPos;

        //毎回加える力（重力）
        private Vector3 springForce;
    }
}
