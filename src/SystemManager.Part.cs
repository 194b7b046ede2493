/*
 * SystemManager, second part: the message line, the choice menu, money, the camera, lights and
 * BGM, the on-screen controls and menus, the room visibility flags and the NPC group switches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.UI;

public partial class SystemManager
{
    //=====================================================
    //メッセージ
    //=====================================================

    //メッセージの掲示板と文字
    public GameObject m_MessageBoard;
    public Text m_MessageText;
    //1つのメッセージを出しておく秒
    public float MessageShowTime = 3f;
    //同時に出す行数
    public int MessageLineMax = 3;
    /// <summary>
    /// Seconds left before the board is hidden and all lines cleared; 0 means idle, and each
    /// MessageAdd restarts it at MessageShowTime.
    /// </summary>
    float MessageTime;
    /// <summary>
    /// Shown lines in arrival order, oldest first, so trimming removes index 0.
    /// </summary>
    List<string> MessageLines = new List<string>();

    /// <summary>
    /// Appends the line, trims from the front, rewrites the whole text and restarts the timer, so a
    /// new message also extends the older lines still shown.
    /// </summary>
    public void MessageAdd(string mes)
    {
        Debug.Log("Message " + mes);
        MessageLines.Add(mes);
        // A loop rather than one removal keeps the limit when MessageLineMax shrinks at runtime:
        // with max 3 and a fourth line the first goes; with max 0 every line is removed.
        while (MessageLines.Count > MessageLineMax)
        {
            MessageLines.RemoveAt(0);
        }
        if (m_MessageText != null) m_MessageText.text = string.Join("\n", MessageLines.ToArray());
        if (m_MessageBoard != null) m_MessageBoard.SetActive(true);
        MessageTime = MessageShowTime;
    }

    /// <summary>
    /// 今のメッセージを出しておく時間を延ばす
    /// </summary>
    public void MessageTimePlus(int sec)
    {
        // Adds whole seconds to the remaining time, e.g. 1.5 s left plus 2 gives 3.5 s.
        MessageTime += sec;
    }

    /// <summary>
    /// 処理中の表示の間、掲示板を出しておく
    /// </summary>
    public void MessageProcessTimePlus()
    {
        if (m_MessageBoard != null) m_MessageBoard.SetActive(true);
        // Only raises the time to a floor of one second, e.g. 0.3 becomes 1 while 2.4 is kept.
        if (MessageTime < 1f) MessageTime = 1f;
    }

    /// <summary>
    /// Each call subtracts the frame time from MessageTime and clears lines, text and board once,
    /// on the call where it reaches zero.
    /// </summary>
    void MessageUpdate()
    {
        if (MessageTime <= 0f) return;
        MessageTime -= Time.deltaTime;
        if (MessageTime <= 0f)
        {
            // Clamped to exactly zero so the early return above stops later calls.
            MessageTime = 0f;
            MessageLines.Clear();
            if (m_MessageText != null) m_MessageText.text = string.Empty;
            if (m_MessageBoard != null) m_MessageBoard.SetActive(false);
        }
    }

    //吹き出し
    public ChatHP_UI[] ChatUI = new ChatHP_UI[0];
    /// <summary>
    /// Round-robin index into ChatUI for characters that do not yet own a bubble.
    /// </summary>
    int ChatUINext;

    /// <summary>
    /// キャラの頭の上に吹き出しを出す
    /// </summary>
    public void ChatNewText(GameObject chara, string str, float offsetY = 0.5f, float distance = 4f, float time = -1f)
    {
        // GetLength(0) of this one-dimensional array is its length; an empty pool or a null
        // character shows nothing.
        if (chara == null || ChatUI.GetLength(0) == 0) return;

        //同じキャラの吹き出しがあれば使う、なければ順番に
        ChatHP_UI ui = null;
        // A character that already has a bubble keeps it, so one character never holds two.
        for (int i = 0; i < ChatUI.GetLength(0); i++)
        {
            if (ChatUI[i] != null && ChatUI[i].m_Character == chara)
            {
                ui = ChatUI[i];
                break;
            }
        }
        if (ui == null)
        {
            // Otherwise the next slot is taken in turn, e.g. with 3 bubbles 0, 1, 2, 0; the bubble
            // taken may still belong to another character and is rebound here.
            ui = ChatUI[ChatUINext];
            ChatUINext = (ChatUINext + 1) % ChatUI.GetLength(0);
        }
        // A null slot ends the call after the index has already moved on.
        if (ui == null) return;

        ui.m_Character = chara;
        ui.ShowUI(true, offsetY, distance);
        // Child texts are looked up by path on first use and cached on the bubble.
        if (ui.NameText == null) ui.NameText = ui.transform.Find("Name").GetComponent<Text>();
        if (ui.ChatText == null) ui.ChatText = ui.transform.Find("Fukidashi/ChatText").GetComponent<Text>();

        CharacterStatus cs = chara.GetComponent<CharacterStatus>();
        // Uses the localized CharacterStatus name when there is a status, and the object name when
        // there is none or the lookup gives an empty string.
        ui.NameText.text = cs != null ? Localize.Instance.FindName(cs.Name) : chara.name;
        if (ui.NameText.text.Length <= 0) ui.NameText.text = chara.name;
        ui.ChatText.text = str;
        // Any time of zero or less, including the default -1, falls back to the bubble's
        // ChatVisibleTimeMax.
        ui.ChatVisibleTime = time > 0f ? time : ui.ChatVisibleTimeMax;
    }

    //=====================================================
    //選択肢
    //=====================================================

    //-1＝選択待ち 0＝キャンセル 1以上＝選んだ番号
    public int ChoiceSentakusi = -1;
    /// <summary>
    /// Set together with ChoiceSentakusi = -1 each time ShowSentakusi opens the menu.
    /// </summary>
    public bool isWaitingSentaku;
    public GameObject m_SentakusiCanvas;
    public SentakusiCommandManager m_SentakusiCommandManager;

    /// <summary>
    /// 選択肢を出す。sentakuを指定するとSentakuManagerが答えを受け取る
    /// </summary>
    public void ShowSentakusi(string title, string[] sentakusi, GameObject eventChara = null, GameObject eventObj = null, SentakuManager.Sentaku sentaku = SentakuManager.Sentaku.None)
    {
        // Shows the canvas, fills title and options, resets the answer to -1 and hides the control
        // canvas before optionally routing the answer to SentakuManager.
        if (m_SentakusiCanvas != null) m_SentakusiCanvas.SetActive(true);
        if (m_SentakusiCommandManager != null)
        {
            m_SentakusiCommandManager.SetText(title, sentakusi);
            m_SentakusiCommandManager.HideTitleCheck();
        }
        ChoiceSentakusi = -1;
        isWaitingSentaku = true;
        // Passing false hides the controls but leaves Time.timeScale as it is.
        SousaCanvasActive(false);

        // Routing happens only for a sentaku other than None with a SentakuManager present;
        // EventChara is replaced only by a non-null value, while EventObj is always overwritten,
        // even with null.
        if (sentaku != SentakuManager.Sentaku.None && SentakuManager.Instance != null)
        {
            SentakuManager.Instance.sentaku = sentaku;
            if (eventChara != null) SentakuManager.Instance.EventChara = eventChara;
            SentakuManager.Instance.EventObj = eventObj;
            // Enabling the component lets Unity call its update methods again.
            SentakuManager.Instance.enabled = true;
        }
    }

    public void HideSentakusi()
    {
        // Only hides the canvas; the answer, the waiting flag and the control canvas are left for
        // the caller.
        if (m_SentakusiCanvas != null) m_SentakusiCanvas.SetActive(false);
    }

    //=====================================================
    //お金
    //=====================================================

    /// <summary>
    /// お金を足す（マイナスは支払い）
    /// </summary>
    public void MoneyAddPay(int value, bool show, GameObject chara = null)
    {
        // The status comes from chara when it has one, else from m_CharacterStatus; with neither
        // the call does nothing.
        CharacterStatus cs = null;
        if (chara != null) cs = chara.GetComponent<CharacterStatus>();
        if (cs == null) cs = m_CharacterStatus;
        if (cs == null) return;

        // No limit is applied here, e.g. Money 500 with value -800 becomes -300.
        cs.Money += value;
        if (show)
        {
            // Sign and absolute value are written separately, e.g. -300 shows as -￥300 and 0 as
            // +￥0.
            MessageAdd((value >= 0 ? "+￥" : "-￥") + Mathf.Abs(value));
        }
    }

    //=====================================================
    //カメラ
    //=====================================================

    Transform LookTarget;
    /// <summary>
    /// Scales how fast CameraUpdate moves the camera toward the look-at goal.
    /// </summary>
    float LookSpeed;
    Vector3 LookOffset;
    /// <summary>
    /// True while the sitting view is active; CameraReset then leaves the camera controller
    /// disabled.
    /// </summary>
    bool CameraBehind;

    /// <summary>
    /// カメラを対象に寄せて見させる（CameraResetで戻る）
    /// </summary>
    public void CameraChangeLookatTarget(Transform target, float speed, Vector3 offset)
    {
        LookTarget = target;
        LookSpeed = speed;
        LookOffset = offset;
        // The controller is turned off so CameraUpdate alone moves the camera.
        if (m_CameraController != null) m_CameraController.enabled = false;
    }

    public void CameraReset()
    {
        LookTarget = null;
        // After a look-at during the sitting view the controller stays off, so CameraUpdate falls
        // back to the behind view.
        if (!CameraBehind && m_CameraController != null)
        {
            m_CameraController.enabled = true;
            m_CameraController.ImmediatePosition();
        }
    }

    /// <summary>
    /// 座った時にカメラをキャラの後ろに
    /// </summary>
    public void CameraChangeBehind()
    {
        CameraBehind = true;
        if (m_CameraController != null) m_CameraController.enabled = false;
    }

    public void CameraResetFromBehind()
    {
        // The flag is cleared first so the following CameraReset re-enables the controller.
        CameraBehind = false;
        CameraReset();
    }

    public void CameraStateReset()
    {
        // Unlike CameraReset this clears both modes and re-enables the controller whatever
        // CameraBehind was.
        LookTarget = null;
        CameraBehind = false;
        if (m_CameraController != null)
        {
            m_CameraController.enabled = true;
            m_CameraController.ImmediatePosition();
        }
    }

    void CameraUpdate()
    {
        Camera cam = Camera.main;
        if (cam == null) return;
        // A look-at target takes priority over the behind view; with neither, this method leaves
        // the camera alone.
        if (LookTarget != null)
        {
            // The offset is in the target's local space, e.g. offset (0, 0, 2) on a target facing
            // world +X puts the goal 2 units along +X.
            Vector3 goal = LookTarget.position + LookTarget.rotation * LookOffset;
            // The lerp factor is deltaTime × LookSpeed × 5 clamped to 1, e.g. speed 2 at 60 FPS
            // moves about a sixth of the way each frame; a factor of 1 snaps to the goal.
            cam.transform.position = Vector3.Lerp(cam.transform.position, goal, Mathf.Clamp01(Time.deltaTime * LookSpeed * 5f));
            cam.transform.LookAt(LookTarget.position);
        }
        else if (CameraBehind && m_Character != null)
        {
            Transform trm = m_Character.transform;
            // Placed 1.6 up and 2 back in the character's local space, looking at a point 1.2
            // above its root.
            cam.transform.position = trm.position + trm.rotation * new Vector3(0f, 1.6f, -2f);
            cam.transform.LookAt(trm.position + Vector3.up * 1.2f);
        }
    }

    //=====================================================
    //ライト・BGM
    //=====================================================

    public Light m_light;
    //空の番号（0昼 1夕方 2夜）
    public int skyboxID;
    //イベントでライトを変えている
    public bool LightChanged;
    public GameObject SpotLightShow;
    /// <summary>
    /// Indexed by skyboxID, so LightApply needs at least three entries here and in LightIntensitys.
    /// </summary>
    public Color[] LightColors = new Color[] { new Color(1f, 1f, 1f, 1f), new Color(1f, 0.7f, 0.5f, 1f), new Color(0.3f, 0.3f, 0.45f, 1f) };
    public float[] LightIntensitys = new float[] { 1f, 0.8f, 0.3f };
    /// <summary>
    /// Starts at -1, which no period id equals, so the first LightTimeCheck always applies light
    /// and music.
    /// </summary>
    int LightID = -1;

    public string BGM_Main = "bgm_main";
    public string BGM_Night = "bgm_night";
    public string BGM_Yuenchi = "bgm_yuenchi";
    public string BGM_TeddyShow = "bgm_teddyshow";
    public string BGM_Battle = "bgm_battle";
    /// <summary>
    /// The track to play outside battle; it is recorded even while battle music plays so
    /// BattleCheckBGM can return to it.
    /// </summary>
    string BgmNow = string.Empty;
    /// <summary>
    /// True while battle music plays; the Play_ methods then only record BgmNow without playing it.
    /// </summary>
    bool BattleBgm;

    /// <summary>
    /// 時間で空とライトを変える（6時～17時昼、19時まで夕方、それ以外夜）
    /// </summary>
    void LightTimeCheck()
    {
        // Night is the default; with GameTime in seconds as the summary's hours imply, 21600 is
        // 6×3600, so 65000 gives evening and 70000 gives night.
        int id = 2;
        if (GameTime >= 21600f && GameTime < 61200f) id = 0;
        else if (GameTime >= 61200f && GameTime < 68400f) id = 1;
        // skyboxID is updated every call, but light and music change only when the period changes.
        skyboxID = id;
        if (id == LightID) return;
        LightID = id;
        // While an event holds LightChanged, the event lighting stays until LightReset.
        if (!LightChanged) LightApply();
        // Only day or night main music is swapped, e.g. BGM_Yuenchi keeps playing across a period
        // change; evening still uses BGM_Main.
        if (BgmNow == BGM_Main || BgmNow == BGM_Night) Play_BGM_Main();
    }

    void LightApply()
    {
        if (m_light == null) return;
        m_light.color = LightColors[skyboxID];
        m_light.intensity = LightIntensitys[skyboxID];
    }

    /// <summary>
    /// Sets the light directly without setting LightChanged, so a period change overwrites it
    /// unless the caller sets that flag.
    /// </summary>
    public void LightUpDown(Color color, float intensity)
    {
        if (m_light == null) return;
        m_light.color = color;
        m_light.intensity = intensity;
    }

    public void LightReset()
    {
        LightChanged = false;
        LightApply();
    }

    public void Play_BGM_Main()
    {
        // Only period 2 uses the night track; evening uses BGM_Main.
        BgmNow = skyboxID == 2 ? BGM_Night : BGM_Main;
        if (!BattleBgm) BgmPlay(BgmNow);
    }

    public void Play_BGM_Yuenchi()
    {
        BgmNow = BGM_Yuenchi;
        if (!BattleBgm) BgmPlay(BgmNow);
    }

    public void Play_BGM_TeddyShow()
    {
        BgmNow = BGM_TeddyShow;
        if (!BattleBgm) BgmPlay(BgmNow);
    }

    void BgmPlay(string name)
    {
        if (string.IsNullOrEmpty(name) || SoundManager.Instance == null) return;
        SoundManager.Instance.PlayBgm(name);
    }

    /// <summary>
    /// 戦闘中の相手を追加・削除（addがfalseなら全員のリストから外す）
    /// </summary>
    public void BattleCntAdd(GameObject obj, bool add)
    {
        if (obj == null) return;
        if (add)
        {
            // Adding goes only into the list for the current character index m_CharaNum, and
            // Contains keeps each object once.
            List<GameObject> list = BattleObj[m_CharaNum].List;
            if (!list.Contains(obj)) list.Add(obj);
        }
        else
        {
            // Removal takes the object out of every character's list.
            for (int i = 0; i < BattleObj.GetLength(0); i++)
            {
                BattleObj[i].List.Remove(obj);
            }
        }
        BattleCheckBGM();
    }

    /// <summary>
    /// 倒れた・消えた相手を外して、戦闘中なら戦闘のBGM
    /// </summary>
    public void BattleCheckBGM()
    {
        // Walks every list backwards so RemoveAt does not skip the element after a removed one;
        // destroyed, inactive and dead (CurrentHealth at or below 0) entries are dropped.
        for (int i = 0; i < BattleObj.GetLength(0); i++)
        {
            List<GameObject> list = BattleObj[i].List;
            for (int j = list.Count - 1; j >= 0; j--)
            {
                if (list[j] == null || !list[j].activeInHierarchy)
                {
                    list.RemoveAt(j);
                    continue;
                }
                Health h = list[j].GetComponent<Health>();
                if (h != null && h.CurrentHealth <= 0) list.RemoveAt(j);
            }
        }
        // Only the current character's list decides battle music.
        bool battle = BattleObj[m_CharaNum].List.Count > 0;
        // Music restarts only on a change of state; leaving battle plays BgmNow again, e.g.
        // BGM_Yuenchi if that was last recorded.
        if (battle == BattleBgm) return;
        BattleBgm = battle;
        BgmPlay(battle ? BGM_Battle : BgmNow);
    }

    //=====================================================
    //操作ボタン・画面
    //=====================================================

    //操作の画面（メッセージ、コマンドなど）
    public GameObject m_SousaCanvas;
    //ControlFreak2の画面とボタン
    public GameObject CF2_Canvas;
    public GameObject CF2_ButtonsAdventure;
    public GameObject CF2_ButtonsCar;
    public GameObject CF2_ButtonBuy;
    public GameObject CF2_ButtonTalk;
    public GameObject CF2_LookJoyStick;
    /// <summary>
    /// Remembered setting of the look joystick, written by CF2_LookJoySickONOFF.
    /// </summary>
    public bool CF2_LookJoyStickON = true;
    //システム設定の画面
    public GameObject m_CanvasSystemSetting;
    //オオダマのスコア
    public GameObject m_CanvasScore;
    public Text m_CanvasScoreText;
    //車の速度
    public Text m_CarSpeedText;
    /// <summary>
    /// Gate for CarSpeedUpdate, set by ShowCarSpeed.
    /// </summary>
    bool CarSpeedShow;
    //FPS
    public Text m_FpsText;
    /// <summary>
    /// Smoothed frame rate starting from 60; updated by FpsUpdate.
    /// </summary>
    float Fps = 60f;
    //FPSで表示距離を自動で縮める
    public bool AutoDistance;
    /// <summary>
    /// Stays between -30 and 0; FpsUpdate lowers it on slow frames and raises it back on fast ones.
    /// </summary>
    public static float FpsMinusDistance = 0f;
    //表示距離
    public static float DisplayDistance = 140f;

    /// <summary>
    /// 操作の画面を出す・消す。出す時はゲームを動かす
    /// </summary>
    public void SousaCanvasActive(bool bl)
    {
        // Also toggles the CF2 canvas; only showing resets Time.timeScale to 1, hiding leaves it.
        if (m_SousaCanvas != null) m_SousaCanvas.SetActive(bl);
        ShowCF2Canvas(bl);
        if (bl) Time.timeScale = 1f;
    }

    public void ShowCF2Canvas(bool bl)
    {
        if (CF2_Canvas != null) CF2_Canvas.SetActive(bl);
    }

    public void CF2_ChangeButtonVisible_Car()
    {
        DriveModeNow = true;
        if (CF2_ButtonsAdventure != null) CF2_ButtonsAdventure.SetActive(false);
        if (CF2_ButtonsCar != null) CF2_ButtonsCar.SetActive(true);
    }

    public void CF2_ChangeButtonVisible_Adventure()
    {
        // Also clears isSportsCar, so the 230 km/h trophy check needs it set again for the next
        // car.
        DriveModeNow = false;
        isSportsCar = false;
        if (CF2_ButtonsCar != null) CF2_ButtonsCar.SetActive(false);
        if (CF2_ButtonsAdventure != null) CF2_ButtonsAdventure.SetActive(true);
    }

    public void CF2_ChangeButtonVisible_Buy(bool bl)
    {
        if (CF2_ButtonBuy != null) CF2_ButtonBuy.SetActive(bl);
    }

    /// <summary>
    /// 購入ボタン：今いる店の品物を出す
    /// </summary>
    public void OnClickBuy()
    {
        if (m_ShoppingTrigger != null) m_ShoppingTrigger.ShoppingCanvasShow();
    }

    //今いる店
    public ShoppingTrigger m_ShoppingTrigger;

    /// <summary>
    /// 話すボタン：近くの相手を登録して出す（nullで消す）
    /// </summary>
    public void CF2_ChangeButtonVisible_Talk(GameObject chara)
    {
        // A null partner hides the button and makes OnClickTalk do nothing.
        m_TalkChara = chara;
        if (CF2_ButtonTalk != null) CF2_ButtonTalk.SetActive(chara != null);
    }

    public void OnClickTalk()
    {
        if (m_TalkChara != null) TalkManager.Instance.ShowTalk(m_TalkChara);
    }

    //今話せる相手
    public GameObject m_TalkChara;

    /// <summary>
    /// アイテムボタン：持ち物を使う一覧を出す
    /// </summary>
    public void OnClickItem()
    {
        ItemListManager.Instance.ShowCharacterItem(ItemListManager.ItemAction.Use);
    }

    public void CF2_LookJoySickONOFF(bool bl)
    {
        CF2_LookJoyStickON = bl;
        if (CF2_LookJoyStick != null) CF2_LookJoyStick.SetActive(bl);
    }

    public void ShowCarSpeed(bool bl)
    {
        CarSpeedShow = bl;
        if (m_CarSpeedText != null) m_CarSpeedText.gameObject.SetActive(bl);
    }

    void CarSpeedUpdate()
    {
        // Speed comes from the vehicle's Rigidbody; units per second × 3.6 gives the km/h shown,
        // e.g. 25 gives 90.
        if (!CarSpeedShow || m_Vehicle == null) return;
        Rigidbody rb = m_Vehicle.GetComponent<Rigidbody>();
        if (rb == null) return;
        float kmh = rb.velocity.magnitude * 3.6f;
        // The cast truncates, e.g. 63.9 shows as 63km/h.
        if (m_CarSpeedText != null) m_CarSpeedText.text = (int)kmh + "km/h";
        //最高速度のトロフィー
        if (!TrophyCar230Clear && isSportsCar && kmh >= 230f && TrophyManager.Instance != null)
        {
            // The flag is set first so the trophy is granted only once.
            TrophyCar230Clear = true;
            TrophyManager.Instance.MissionClear(Trophy.ID.Car230kmh);
        }
    }

    public void FPS_Visible(bool bl)
    {
        if (m_FpsText != null) m_FpsText.gameObject.SetActive(bl);
    }

    void FpsUpdate()
    {
        // Unscaled time keeps the rate measurable while timeScale is changed; a zero delta returns
        // early rather than dividing by it.
        float dt = Time.unscaledDeltaTime;
        if (dt <= 0f) return;
        // Moves 10% toward the instant rate each call, e.g. 60 with a 1/30 s frame gives 60 + 0.1
        // × (30 − 60) = 57.
        Fps = Mathf.Lerp(Fps, 1f / dt, 0.1f);
        if (m_FpsText != null && m_FpsText.gameObject.activeSelf) m_FpsText.text = "FPS " + (int)Fps;

        if (!AutoDistance)
        {
            FpsMinusDistance = 0f;
        }
        else if (Fps < 20f)
        {
            // Below 20 FPS the offset falls 5 per second to at most -30, e.g. six seconds of slow
            // frames from 0 reach -30; between 20 and 28 it holds.
            FpsMinusDistance = Mathf.Max(FpsMinusDistance - 5f * dt, -30f);
        }
        else if (Fps > 28f)
        {
            // Above 28 FPS it climbs back 5 per second, capped at 0.
            FpsMinusDistance = Mathf.Min(FpsMinusDistance + 5f * dt, 0f);
        }
    }

    //=====================================================
    //メニュー
    //=====================================================

    /// <summary>
    /// ゲームの設定（メニュー）を出す
    /// </summary>
    public void ShowGameSetting()
    {
        // Hides the controls, which leaves Time.timeScale unchanged, then shows the game setting
        // singleton.
        SousaCanvasActive(false);
        if (CanvasGameSettingManager.Instance != null) CanvasGameSettingManager.Instance.gameObject.SetActive(true);
    }

    public void HideGameSetting()
    {
        if (CanvasGameSettingManager.Instance != null) CanvasGameSettingManager.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// システム設定（音量・言語）を出す
    /// </summary>
    public void ShowSystemSetting()
    {
        SousaCanvasActive(false);
        HideGameSetting();
        if (m_CanvasSystemSetting != null) m_CanvasSystemSetting.SetActive(true);
    }

    /// <summary>
    /// 設定画面を全部閉じてゲームに戻る
    /// </summary>
    public void SettingBack()
    {
        // The language is saved only when the system setting screen was open.
        if (m_CanvasSystemSetting != null && m_CanvasSystemSetting.activeSelf)
        {
            //言語切替の保存
            Localize.Instance.SaveCurrentLanguage();
            m_CanvasSystemSetting.SetActive(false);
        }
        HideGameSetting();
        // Returning shows the controls and resets Time.timeScale to 1.
        SousaCanvasActive(true);
    }

    //=====================================================
    //見える範囲
    //=====================================================

    [System.Serializable]
    public class AreaObj
    {
        public string Name;
        /// <summary>
        /// Indexed by num in VisibleArea; AreaActive switches all of them.
        /// </summary>
        public GameObject[] Objs;
    }
    //エリアの名前（EnterAreaのAreaName、Visible_の後ろの名前）とそのオブジェクト
    public AreaObj[] VisibleAreaObjs = new AreaObj[0];

    //プレイヤーの周りで見せる部屋
    public static bool Visible_Housou1F;
    public static bool Visible_Koutyou1F;
    public static bool Visible_Syokuin1F;
    public static bool Visible_Hoken1F;
    public static bool Visible_SchlToire1F;
    public static bool Visible_Kateika2F;
    public static bool Visible_Rika2F;
    public static bool Visible_PC2F;
    public static bool Visible_Tosyo2F;
    public static bool Visible_Bijutu2F;
    public static bool Visible_SchlToire2F;
    public static bool Visible_Seitokai3F;
    public static bool Visible_Bijutu3F;
    public static bool Visible_Ongaku3F;
    public static bool Visible_SchlToire3F;
    public static bool Visible_GymDoor;
    public static bool Visible_GymNaka;
    public static bool Visible_ConvenienceSyohinCollHit1;
    public static bool Visible_ConvenienceSyohinCollHit2;
    /// <summary>
    /// Sixteen flags, each index switching the object at the same index in the SchlTyurinCollHits
    /// area.
    /// </summary>
    public static bool[] Visible_SchlTyurinCollHits = new bool[16];

    /// <summary>
    /// カメラがエリアに入った・出た：そのエリアのnum番目を出す・消す
    /// </summary>
    public void VisibleArea(string areaName, int num, bool bl)
    {
        // Every entry with a matching name is handled, not only the first; a num outside the array
        // is ignored.
        for (int i = 0; i < VisibleAreaObjs.GetLength(0); i++)
        {
            AreaObj a = VisibleAreaObjs[i];
            if (a == null || a.Name != areaName || a.Objs == null) continue;
            if (num >= 0 && num < a.Objs.GetLength(0)) ObjActive(a.Objs[num], bl);
        }
    }

    /// <summary>
    /// Pushes each static flag to the area of the same name; the strings must match AreaObj.Name
    /// exactly or nothing changes.
    /// </summary>
    void VisibleFlagCheck()
    {
        AreaActive("Housou1F", Visible_Housou1F);
        AreaActive("Koutyou1F", Visible_Koutyou1F);
        AreaActive("Syokuin1F", Visible_Syokuin1F);
        AreaActive("Hoken1F", Visible_Hoken1F);
        AreaActive("SchlToire1F", Visible_SchlToire1F);
        AreaActive("Kateika2F", Visible_Kateika2F);
        AreaActive("Rika2F", Visible_Rika2F);
        AreaActive("PC2F", Visible_PC2F);
        AreaActive("Tosyo2F", Visible_Tosyo2F);
        AreaActive("Bijutu2F", Visible_Bijutu2F);
        AreaActive("SchlToire2F", Visible_SchlToire2F);
        AreaActive("Seitokai3F", Visible_Seitokai3F);
        AreaActive("Bijutu3F", Visible_Bijutu3F);
        AreaActive("Ongaku3F", Visible_Ongaku3F);
        AreaActive("SchlToire3F", Visible_SchlToire3F);
        AreaActive("GymDoor", Visible_GymDoor);
        AreaActive("GymNaka", Visible_GymNaka);
        AreaActive("ConvenienceSyohinCollHit1", Visible_ConvenienceSyohinCollHit1);
        AreaActive("ConvenienceSyohinCollHit2", Visible_ConvenienceSyohinCollHit2);
        for (int i = 0; i < Visible_SchlTyurinCollHits.GetLength(0); i++)
        {
            VisibleArea("SchlTyurinCollHits", i, Visible_SchlTyurinCollHits[i]);
        }
    }

    void AreaActive(string areaName, bool bl)
    {
        for (int i = 0; i < VisibleAreaObjs.GetLength(0); i++)
        {
            AreaObj a = VisibleAreaObjs[i];
            if (a == null || a.Name != areaName || a.Objs == null) continue;
            for (int j = 0; j < a.Objs.GetLength(0); j++)
            {
                ObjActive(a.Objs[j], bl);
            }
        }
    }

    void ObjActive(GameObject obj, bool bl)
    {
        if (obj != null && obj.activeSelf != bl) obj.SetActive(bl);
    }

    //=====================================================
    //キャラクター・車の表示ON/OFF
    //=====================================================

    List<GameObject> OffBoys = new List<GameObject>();
    /// <summary>
    /// Each Off list holds the objects a group switch hid, so switching on again restores just
    /// those.
    /// </summary>
    List<GameObject> OffGirls = new List<GameObject>();
    List<GameObject> OffTeachers = new List<GameObject>();
    List<GameObject> OffClerks = new List<GameObject>();
    List<GameObject> OffPolice = new List<GameObject>();
    List<GameObject> OffCars = new List<GameObject>();

    /// <summary>
    /// sex below 0 returns every student; otherwise only those whose CharacterStatus.Sex equals it,
    /// leaving out ones with no status.
    /// </summary>
    List<GameObject> Students(int sex)
    {
        List<GameObject> list = new List<GameObject>();
        StudentManager sm = StudentManager.Instance;
        if (sm == null) return list;
        // Classes are read in this order, each skipped when its array is null.
        GameObject[][] classes = { sm.Students1_1, sm.Students1_2, sm.Students2_1, sm.Students2_2, sm.Students3_1, sm.Students3_2 };
        for (int c = 0; c < classes.GetLength(0); c++)
        {
            if (classes[c] == null) continue;
            for (int i = 0; i < classes[c].GetLength(0); i++)
            {
                GameObject obj = classes[c][i];
                if (obj == null) continue;
                CharacterStatus cs = obj.GetComponent<CharacterStatus>();
                if (sex < 0 || (cs != null && cs.Sex == sex)) list.Add(obj);
            }
        }
        return list;
    }

    /// <summary>
    /// onがfalseなら出ているものを消して覚えておく、trueなら消したものを戻す
    /// </summary>
    void GroupActive(List<GameObject> offList, IList<GameObject> objs, bool on)
    {
        // Switching on restores only the remembered objects and empties the list; objs is not
        // read.
        if (on)
        {
            for (int i = 0; i < offList.Count; i++)
            {
                if (offList[i] != null) offList[i].SetActive(true);
            }
            offList.Clear();
            return;
        }
        if (objs == null) return;
        for (int i = 0; i < objs.Count; i++)
        {
            // Only objects active right now are hidden and remembered, so objects already off stay
            // off on restore; GroupActive never hides m_Character.
            if (objs[i] != null && objs[i].activeSelf && objs[i] != m_Character)
            {
                objs[i].SetActive(false);
                offList.Add(objs[i]);
            }
        }
    }

    public void CharaOff_Boys(bool on)
    {
        GroupActive(OffBoys, Students(0), on);
    }

    public void CharaOff_Girls(bool on)
    {
        GroupActive(OffGirls, Students(1), on);
    }

    public void CharaOff_Teachers(bool on)
    {
        GroupActive(OffTeachers, StudentManager.Instance != null ? StudentManager.Instance.Teachers : null, on);
    }

    public void CharaOff_Clerks(bool on)
    {
        GroupActive(OffClerks, StudentManager.Instance != null ? StudentManager.Instance.Clerks : null, on);
    }

    public void CharaOff_Police(bool on)
    {
        GroupActive(OffPolice, StudentManager.Instance != null ? StudentManager.Instance.Polices : null, on);
    }

    /// <summary>
    /// モブを全部消す
    /// </summary>
    public void CharaOff_MobAll()
    {
        // The list is discarded, so objects hidden here are not restored by the CharaOff_
        // switches.
        List<GameObject> dummy = new List<GameObject>();
        GroupActive(dummy, Students(-1), false);
        if (StudentManager.Instance == null) return;
        GroupActive(dummy, StudentManager.Instance.Teachers, false);
        GroupActive(dummy, StudentManager.Instance.Clerks, false);
        GroupActive(dummy, StudentManager.Instance.Polices, false);
        GroupActive(dummy, StudentManager.Instance.MobOthers, false);
    }

    /// <summary>
    /// 操作していないメインキャラを消す
    /// </summary>
    public void CharaOff_OtherMain()
    {
        List<GameObject> dummy = new List<GameObject>();
        // m_Character is skipped by GroupActive, so only the other ChangeCharacter entries are
        // hidden.
        GroupActive(dummy, ChangeCharacter, false);
    }

    public void CarOff(bool on)
    {
        // When switching on the list stays empty, since GroupActive only restores from OffCars.
        List<GameObject> cars = new List<GameObject>();
        if (!on)
        {
            // FindObjectsOfType returns active objects only, so cars already hidden are not found
            // again; the car in m_Vehicle is left visible.
            USR_AICar[] ai = FindObjectsOfType<USR_AICar>();
            for (int i = 0; i < ai.GetLength(0); i++)
            {
                if (m_Vehicle == null || ai[i].gameObject != m_Vehicle.gameObject) cars.Add(ai[i].gameObject);
            }
        }
        GroupActive(OffCars, cars, on);
    }

    /// <summary>
    /// 乗っていた車（なければ自分の車）を直す
    /// </summary>
    public void CarRepair()
    {
        // Repairs the current vehicle when there is one, otherwise calls ResetMyCars.
        if (CarManager.Instance == null) return;
        if (m_Vehicle != null) CarManager.Instance.CarRepair(m_Vehicle.gameObject);
        else CarManager.Instance.ResetMyCars();
    }
}
