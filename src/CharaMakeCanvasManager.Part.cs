/*
 * Declares inspector references to seven part scroll views and six clothing-ability description
 * objects. Those objects are public so another manager can switch them.
 */
using UnityEngine;

public partial class CharaMakeCanvasManager
{
    //各パーツのスクロールビュー
    [SerializeField] GameObject scroll_ClothBoy;
    /// <summary>
    /// Clothing and hair each have a boy view and a girl view, while glasses, accessories and eyes
    /// have one each.
    /// </summary>
    [SerializeField] GameObject scroll_ClothGirl;
    [SerializeField] GameObject scroll_HairBoy;
    [SerializeField] GameObject scroll_HairGirl;
    [SerializeField] GameObject scroll_Glass;
    [SerializeField] GameObject scroll_Acce;
    [SerializeField] GameObject scroll_Eye;

    //衣装の特殊能力の説明（CharaMakeManagerが表示を切り替える）
    public GameObject Setumei_AttackPower;
    public GameObject Setumei_SpecialAttack;
    public GameObject Setumei_NoWeapons;
    public GameObject Setumei_PistolUp;
    public GameObject Setumei_JumpPower;
    public GameObject Setumei_MoveSpeed;
}
