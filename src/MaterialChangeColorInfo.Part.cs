/*
 * Three public GameObject fields, HairAcce, Mask and BodyAcce, which the inspector or other code
 * can set.
 */
using UnityEngine;

public partial class MaterialChangeColorInfo
{
    //衣装に付くアクセサリー
    public GameObject HairAcce;
    public GameObject Mask;
    public GameObject BodyAcce;
}
