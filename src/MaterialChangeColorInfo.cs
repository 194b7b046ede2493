/*
 * Stores renderers, materials and index arrays for a color-change object, and copies a set of
 * start colors into its materials. SetStartColor pairs StartColor and m_mate by position. m_mate
 * therefore needs at least as many entries as StartColor.
 */
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;

/// <summary>
/// 色変更マネージャー用の荷物更新管理用（InfoA）.
/// <para>または色変更後にそれを戻す機能（InfoB）も付けられます.</para>
/// </summary>
public partial class MaterialChangeColorInfo : MonoBehaviour
{
    /// <summary>
    /// MaterialChangeに保存する値X
    /// </summary>
    public int[] eleA;
    /// <summary>
    /// 色変更
    /// </summary>
    public Renderer[] m_render;
    /// <summary>
    /// 全体のmateriallの数
    /// </summary>
    public Material[] m_mate;
    /// <summary>
    /// 変わる色の番号
    /// </summary>
    public int[] eleB;
    /// <summary>
    /// チェンジ用の色をセット
    /// </summary>
    public Color[] StartColor;
    /// <summary>
    /// 変える番号をセット
    /// </summary>
    public int[] StartColorNum;

    /// <summary>
    /// Does nothing when StartColor is null or empty. For example, three colors overwrite m_mate[0]
    /// to m_mate[2] and leave any later materials unchanged.
    /// </summary>
    public void SetStartColor()
    {

        if (StartColor != null)
        {
            if (StartColor.GetLength(0) > 0)
            {
                for (int i = 0; i < StartColor.GetLength(0); i++)
                {
                    m_mate[i].color = StartColor[i];
                }
                // Reads m_mate[0], so it relies on the loop above having had at least one
                // material. The log only prints when that material's name contains "Sentai".
                if(m_mate[0].name.IndexOf("Sentai")>=0)
                    Debug.Log(name+" MateName="+m_mate[0].name + "SetStartColor() Materilalに初期色を設定");
            }
        }
    }
}
