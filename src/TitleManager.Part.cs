using UnityEngine;

public partial class TitleManager
{
    //ロードボタン（セーブが無い時は非表示）
    [SerializeField] GameObject LoadButton;

    //レビューボタン
    [SerializeField] GameObject ReviewButton;

    //システム設定のキャンバス（ButtonSettingからも開閉する）
    public GameObject CanvasSystem;
}
