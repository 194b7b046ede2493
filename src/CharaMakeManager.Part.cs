/*
 * Declares the current eye object, the material buttons and scroll views, the head position, and
 * the public unlock canvas.
 */
using UnityEngine;

public partial class CharaMakeManager
{
    //現在の顔の瞳
    GameObject Eye;

    //マテリアル（色）切り替えボタン
    [SerializeField] GameObject ButtonMate1;
    [SerializeField] GameObject ButtonMate2;

    //色・瞳のマテリアルのスクロールビュー
    [SerializeField] GameObject ScrollViewColor;
    [SerializeField] GameObject ScrollViewEyeMate;

    //顔の位置
    [SerializeField] Vector3 HeadPos;

    //動画視聴でアンロックするキャンバス（ButtonSettingからも開閉する）
    public GameObject CanvasPlayMovieUnlock;

    public partial class ValueList
    {
        /// <summary>
        /// List is the only field this part adds to the nested ValueList.
        /// </summary>
        public GameObject[] List;
    }
}
