/*
 * Stores one starting Euler rotation per bone for head, arms, legs, knees and feet.
 */
using UnityEngine;

public partial class BoneScriptAnimation
{
    //各ボーンの開始時の回転（オイラー角）
    Vector3 HeadV;
    Vector3 ArmL_V;
    Vector3 ArmR_V;
    Vector3 Arm2L_V;
    Vector3 Arm2R_V;
    Vector3 LegL_V;
    Vector3 LegR_V;
    Vector3 KneeL_V;
    Vector3 KneeR_V;
    Vector3 FootL_V;
    Vector3 FootR_V;
}
