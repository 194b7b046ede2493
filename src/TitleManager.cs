/*
 * Sets up the title screen. Start loads and plays audio, resets the time scale, clears
 * carried-over objects through DestroyManager, hides the load button when no save slot flag is
 * set, shows the version, and clears LoadGameManager's flag. ShowSystemSetting opens or closes the
 * settings canvas, filling the volume sliders on open and saving language and volume on close.
 */
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public partial class TitleManager : MonoBehaviour
{
    public static TitleManager Instance;

    public  Slider[] Sliders;

    [SerializeField] Text VerText;

    private void Awake()
    {
        //シングルトン
        Instance = this;
    }
    void Start()
    {
        SoundManager.Instance.LoadVolumeAll();
        SoundManager.Instance.PlayBgm("audiostock_95964s");

        // Resets timeScale to 1 in case an earlier scene left time paused or scaled.
        Time.timeScale = 1f;

        //シーン移動したことがない場合、前のシーンのDontDestroyを削除
        if (DestroyManager.Instance != null)
        {
            DestroyManager.Instance.DestoryAll();
        }


        //セーブファイルが存在しなかった場合、boolの配列が空だったらロードボタンを非表示
        bool[] bArray = new bool[2];

        // The array starts as two false flags, so with no saved key both slots count as empty and
        // the load button is hidden.
        string key = "Saved";

        if (ES2.Exists(key))
        {

            bArray = ES2.LoadArray<bool>(key);
        }

        if (!bArray[0] && !bArray[1])
        {
            LoadButton.SetActive(false);
        }

        //バージョン
        VerText.text = "Ver "+Application.version;

        //ロードシーンマネージャーが非表示になったら解除する
        if (LoadGameManager.Instance != null)
        {
            LoadGameManager.Instance.LoadFlag = false;
        }
    }

    //システムセッティング表示
    public void ShowSystemSetting(bool bl)
    {
        if (bl)
        {
            // The sliders map in order to bgm, se and voice volume.
            Sliders[0].value = SoundManager.Instance.volume.bgm;
            Sliders[1].value = SoundManager.Instance.volume.se;
            Sliders[2].value = SoundManager.Instance.volume.voice;

        }
        if (!bl)
        {
            //言語切替の保存
            Localize.Instance.SaveCurrentLanguage();
            //音量の保存
            SoundManager.Instance.SaveVolumeAll();
            //レビューとアップデートボタンの有効表示非表示
            ReviewButton.SetActive(false);
            ReviewButton.SetActive(true);
        }

        CanvasSystem.SetActive(bl);
    }

}
