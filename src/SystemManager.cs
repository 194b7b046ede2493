/*
 * The game's central manager in the town scene. It runs the game clock (GameTime in seconds of the
 * day, day and week), keeps the player's character and position, calls the event managers that
 * nothing else calls in their time windows, drives the doors that are opening or closing, and
 * switches the playable character. Messages, choices, money, camera, lights, sound and the UI
 * toggles are in SystemManager.Part.cs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;
using Opsive.ThirdPersonController.UI;

public partial class SystemManager : MonoBehaviour
{
    //インスタンス
    public static SystemManager Instance;

    //教室（値は学年×10＋組）
    public enum ClassRoom
    {
        /// <summary>
        /// With the value rule of grade × 10 + class, 21 splits into grade 2 (21 / 10) and class 1
        /// (21 % 10).
        /// </summary>
        Ikyuuichi = 11,
        Ikyuuni = 12,
        Nikyuuichi = 21,
        Nikyuuni = 22,
        Sankyuuichi = 31,
        Sankyuuni = 32,
    }

    //場所（0は学校の外）
    public enum PlaceID
    {
        /// <summary>
        /// Town is 0 and is what NowPlace returns when no area in PlaceAreas contains the position.
        /// </summary>
        Town,
        SchoolOut,
        SchoolIn,
        SchoolGround,
        SchoolBaseBall,
        SchoolGym,
    }

    //場所の範囲（上から順に判定する）
    [System.Serializable]
    public class PlaceArea
    {
        /// <summary>
        /// NowPlace tests the box with inclusive bounds on all three axes, so each Min component
        /// must be no greater than the matching Max component or the area never matches.
        /// </summary>
        public PlaceID Place;
        public Vector3 Min;
        public Vector3 Max;
    }

    //戦闘中の相手（操作キャラごと）
    [System.Serializable]
    public class BattleList
    {
        /// <summary>
        /// Awake creates one of these for each ChangeCharacter slot, so BattleObj[i] belongs to
        /// ChangeCharacter[i].
        /// </summary>
        public List<GameObject> List = new List<GameObject>();
    }

    //=====================================================
    //時間
    //=====================================================

    //一日の経過秒（0～86400）
    public float GameTime = 25200f;//7時
    //現実の1秒で進むゲーム内の秒
    public float TimeSpeed = 60f;
    //日数（0が初日）
    public int day = 0;
    //初日の曜日（0=日 1=月 ... 6=土）
    public int StartWeek = 1;
    //曜日（0=日 1=月 ... 6=土）
    public int week
    {
        // With StartWeek 1, day 0 gives 1 (Mon) and day 6 gives 7 % 7 = 0 (Sun).
        get { return (day + StartWeek) % 7; }
    }
    //時間を進めるボタンで飛ぶ時刻（秒、昇順）
    public float[] NextTimeTable = new float[] { 25200f, 30600f, 43200f, 46800f, 55800f, 63000f, 68400f, 72000f };
    //時刻の表示
    public Text m_TimeText;

    //毎フレーム回るカウンタ（0～29）処理を分散させる
    public static int FrameCnt = 0;
    /// <summary>
    /// Update wraps FrameCnt back to 0 when it reaches 30, so the FrameCnt == 5 and FrameCnt == 20
    /// blocks each run once every 30 frames, 15 frames apart.
    /// </summary>
    const int FrameCntMax = 30;

    //キャラクターの最大数（IDの上限）
    public int MaxCharacter = 150;
    //AIの行動を時間で強制更新するフラグ（IDごと）
    public bool[] AItimeUpdate;

    //白鳥ボートの時間
    public float SwanBeginTime = 32400f;//9時
    /// <summary>
    /// TimeEventCheck compares with strict &gt; and &lt;, so at exactly 32400 the swans are not
    /// shown yet and at 64800 they are hidden.
    /// </summary>
    public float SwanEndTime = 64800f;//18時
    //寿司屋の営業時間
    public float SusiyaOpenTime = 39600f;//11時
    public float SusiyaCloseTime = 79200f;//22時
    //校門が開いている時間
    public float KoumonOpenTime = 21600f;//6時
    public float KoumonCloseTime = 75600f;//21時
    /// <summary>
    /// These hold the result of the last check, so SwanShow/SwanHide and OpenShop/CloseShop are
    /// called only when the state changes. Both start false, so a first check outside the window
    /// calls neither hide nor close.
    /// </summary>
    bool SwanShowed;
    bool SusiyaOpened;

    //=====================================================
    //プレイヤー
    //=====================================================

    public GameObject m_Character;
    /// <summary>
    /// Start and ChangeSelectCharacter refresh this from m_Character; PopCalcBegin returns early
    /// while it is null.
    /// </summary>
    public CharacterStatus m_CharacterStatus;
    public RigidbodyCharacterController m_CharacterController;
    public Inventory m_CharacterInventory;
    public AnimatorMonitor m_CharacterAnimatorMonitor;
    public Fly m_Fly;
    public CameraController m_CameraController;
    public HealthMonitor m_HealthMonitor;
    //操作できるキャラクター（0男子 1女子 2先生 4猫執事 ...）
    public GameObject[] ChangeCharacter = new GameObject[6];
    //今の操作キャラの番号（ChangeCharacterの番号）
    public int m_CharaNum = 0;

    //プレイヤーの位置
    public float Mx;
    public float My;
    public float Mz;
    //プレイヤーのいる場所
    public PlaceID m_CharaPlace = PlaceID.Town;
    /// <summary>
    /// NowPlace checks the entries in array order and returns the first match, so a smaller area
    /// inside a bigger one must come first. An empty array means every position is Town.
    /// </summary>
    public PlaceArea[] PlaceAreas = new PlaceArea[0];

    public bool isCharacterSitting;
    public bool isCharacterSat;
    public bool DriveModeNow;
    public bool isSportsCar;
    public EVP.VehicleController m_Vehicle;
    public bool HumanConveniRunaway;
    public bool isLowMemory;
    public bool TrophyCar230Clear;

    public GameObject BlobShadow;
    public GameObject Particle_AttackSpark1;
    public GameObject MixamoRagdollBoy;
    public GameObject MixamoRagdollGirl;
    public GameObject m_AbilityIndicatorTexts;

    //戦闘中の相手
    public BattleList[] BattleObj;

    //ワープ先
    public Transform WarpPointSchlGate;
    public Transform WarpPointSchlEntrance;
    public Transform WarpPointSchl2F;
    public Transform WarpPointSchl3F;
    public Transform WarpPointSchlOkujou;
    public Transform WarpPointSchlGym;
    public Transform WarpPointSchlPool;
    public Transform WarpPointConvenienceStore;
    public Transform WarpPointHome;
    public Transform WarpPointHomeBoy;
    public Transform WarpPointCafe1;
    public Transform WarpPointHospital;
    public Transform WarpPointKoban;
    public Transform WarpPointSushi;
    public Transform WarpPointPark1;
    public Transform WarpPointYuenchi;
    public Transform WarpPointTekkoujo;
    public Transform WarpPointCarRepairShop;
    public Transform WarpPointHarbor;

    //寿司屋の入口（中にいるか）
    public ShopEnterTrigger SusiyaEnterTrigger;

    //好感度の関係の境目
    public static int LikeAcquaintance = 10;
    public static int LikeFriend = 30;
    public static int LikeCloseFriend = 60;
    public static int LikeLover = 100;

    //アニメ中のドア
    List<DoorOpen> DoorAnimeObjs = new List<DoorOpen>();

    //プレイヤーのスキニング
    SkinnedMeshRenderer[] m_SkinnedMeshRenderers = new SkinnedMeshRenderer[0];

    /// <summary>
    /// The arrays are sized here from inspector values, so other components can index them from
    /// their own Start.
    /// </summary>
    void Awake()
    {
        //インスタンス格納
        Instance = this;

        // The extra slot lets IDs 0 to MaxCharacter be used directly as indexes; with 150 the
        // array has 151 entries.
        AItimeUpdate = new bool[MaxCharacter + 1];
        // One battle list per playable slot, six with the default ChangeCharacter size.
        BattleObj = new BattleList[ChangeCharacter.GetLength(0)];
        for (int i = 0; i < BattleObj.GetLength(0); i++)
        {
            BattleObj[i] = new BattleList();
        }
        // -1 means no choice has been made; LateUpdate treats any value of 0 or more as a
        // selection.
        ChoiceSentakusi = -1;
    }

    /// <summary>
    /// Matches the starting character against ChangeCharacter, caches its renderers and place,
    /// hides the choice and message UI, then runs TimeEventCheck at once so swans, sushi shop and
    /// gate match the starting time without waiting for FrameCnt 5.
    /// </summary>
    void Start()
    {
        if (m_Character != null)
        {
            m_CharacterStatus = m_Character.GetComponent<CharacterStatus>();
            int num = GetPlayerNum(m_Character);
            // -1 means the character is not in ChangeCharacter, and the inspector value of
            // m_CharaNum is kept.
            if (num >= 0) m_CharaNum = num;
            GetSkinnedMeshRenderer();
            PlayerPositionUpdate();
        }
        if (m_SentakusiCanvas != null) m_SentakusiCanvas.SetActive(false);
        if (m_MessageBoard != null) m_MessageBoard.SetActive(false);
        ShowCarSpeed(false);
        CF2_ChangeButtonVisible_Buy(false);
        CF2_LookJoySickONOFF(CF2_LookJoyStickON);
        LightTimeCheck();
        Play_BGM_Main();
        TimeEventCheck();
    }

    void Update()
    {
        //フレームカウンタ
        FrameCnt++;
        if (FrameCnt >= FrameCntMax) FrameCnt = 0;

        //時間を進める
        GameTime += Time.deltaTime * TimeSpeed;
        // Subtracting keeps the overshoot instead of resetting to zero. Example: GameTime 86390
        // with TimeSpeed 60 and deltaTime 0.5 becomes 86420, then 20, and day goes up by one.
        if (GameTime >= 86400f)
        {
            GameTime -= 86400f;
            day++;
        }

        PlayerPositionUpdate();

        //ドアのアニメ（終わったドアは自分でリストから外れる）
        for (int i = DoorAnimeObjs.Count - 1; i >= 0; i--)
        {
            // Going backwards lets entries be removed without skipping any. If a DoorAnime call
            // removed more than one entry, i can be past the end, so that index is skipped.
            if (i >= DoorAnimeObjs.Count) continue;
            // A destroyed DoorOpen compares equal to null through Unity's == overload and is
            // dropped here.
            if (DoorAnimeObjs[i] == null)
            {
                DoorAnimeObjs.RemoveAt(i);
                continue;
            }
            DoorAnimeObjs[i].DoorAnime();
        }

        //時間で起きるイベントは30フレームに1回
        if (FrameCnt == 5)
        {
            // The time-based checks run only at FrameCnt 5, so a new time window takes effect up
            // to 30 frames late.
            TimeEventCheck();
            LightTimeCheck();
        }
        if (FrameCnt == 20)
        {
            // Staggered to FrameCnt 20 so these do not share a frame with the time and light
            // checks.
            VisibleFlagCheck();
            BattleCheckBGM();
        }

        TimeTextUpdate();
        MessageUpdate();
        FpsUpdate();
        CarSpeedUpdate();
    }

    /// <summary>
    /// Runs after every Update of the frame, so a choice made during the frame is handled here in
    /// the same frame.
    /// </summary>
    void LateUpdate()
    {
        //選択された：待ちを終わらせて選択肢を消す（一回だけ実行されるように）
        if (isWaitingSentaku && ChoiceSentakusi >= 0)
        {
            // Clearing the wait flag first and resetting the choice to -1 makes the condition
            // false afterwards, so the choice UI is hidden only once per selection.
            isWaitingSentaku = false;
            ChoiceSentakusi = -1;
            HideSentakusi();
        }
        CameraUpdate();
    }

    /// <summary>
    /// Called every frame, and at once after a warp or character change, so Mx/My/Mz and
    /// m_CharaPlace match the current position.
    /// </summary>
    void PlayerPositionUpdate()
    {
        if (m_Character == null) return;
        Vector3 pos = m_Character.transform.position;
        Mx = pos.x;
        My = pos.y;
        Mz = pos.z;
        m_CharaPlace = NowPlace(pos);
    }

    /// <summary>
    /// その位置の場所。どの範囲にも入っていなければTown
    /// </summary>
    public PlaceID NowPlace(Vector3 pos)
    {
        // Example: with areas [SchoolGym 0..10, SchoolIn 0..100] on every axis, the position (5,
        // 0, 5) returns SchoolGym because it is listed first.
        for (int i = 0; i < PlaceAreas.GetLength(0); i++)
        {
            PlaceArea a = PlaceAreas[i];
            // Null entries in the inspector array are skipped.
            if (a == null) continue;
            if (pos.x >= a.Min.x && pos.x <= a.Max.x && pos.y >= a.Min.y && pos.y <= a.Max.y && pos.z >= a.Min.z && pos.z <= a.Max.z)
            {
                return a.Place;
            }
        }
        return PlaceID.Town;
    }

    public float GetDistancePlayer(Vector3 pos)
    {
        // Without a character the result is 0, the same as being at the player's position.
        if (m_Character == null) return 0f;
        return Vector3.Distance(pos, m_Character.transform.position);
    }

    //=====================================================
    //時間
    //=====================================================

    /// <summary>
    /// 次の時間帯に飛ぶ。最後の時間帯の後は次の日の最初の時間帯
    /// </summary>
    public void NextTime()
    {
        // -1 marks "no later slot found", because the table holds day-second values, which are not
        // negative.
        float next = -1f;
        for (int i = 0; i < NextTimeTable.GetLength(0); i++)
        {
            // Strict > means that at exactly 30600 the jump goes to 43200. Example: 50000 goes to
            // 55800.
            if (NextTimeTable[i] > GameTime)
            {
                next = NextTimeTable[i];
                break;
            }
        }
        // At or after the last slot (72000) nothing is greater, so time wraps to the first slot,
        // 25200, on the next day. An empty table jumps to 0 on the next day.
        if (next < 0f)
        {
            next = NextTimeTable.GetLength(0) > 0 ? NextTimeTable[0] : 0f;
            day++;
        }
        GameTime = next;
        // Events, lights and the clock text are refreshed at once instead of waiting for FrameCnt
        // 5.
        TimeEventCheck();
        LightTimeCheck();
        TimeTextUpdate();
    }

    /// <summary>
    /// 全員のAIを今の時間の行動に更新させる
    /// </summary>
    public void AItime_UpdateFlagON()
    {
        for (int i = 0; i < AItimeUpdate.GetLength(0); i++)
        {
            AItimeUpdate[i] = true;
        }
    }

    /// <summary>
    /// 時間と場所で起きるイベントの確認
    /// </summary>
    void TimeEventCheck()
    {
        // Without a player character no time event runs, including the swan, sushi shop and gate
        // updates.
        if (m_Character == null) return;

        // Each manager is used through its static Instance and is skipped when that Instance is
        // null.
        if (HoneoManager.Instance != null) HoneoManager.Instance.CharacterBeginCheck();
        if (SentaiManager.Instance != null) SentaiManager.Instance.CharacterBeginCheck();
        if (BeachBBQManager.Instance != null) BeachBBQManager.Instance.CharacterBeginCheck();
        if (UFOManager.Instance != null) UFOManager.Instance.CharacterBeginCheck();
        if (ChapelEventManager.Instance != null) ChapelEventManager.Instance.CharacterBeginCheck();
        if (GaAI_GotoPoints.Instance != null) GaAI_GotoPoints.Instance.CharacterBeginCheck();
        if (RidingClubManager.Instance != null) RidingClubManager.Instance.CharacterBeginCheck();

        //白鳥ボート
        if (SwanManager.Instance != null)
        {
            bool show = GameTime > SwanBeginTime && GameTime < SwanEndTime;
            if (show && !SwanShowed) SwanManager.Instance.SwanShow();
            if (!show && SwanShowed) SwanManager.Instance.SwanHide();
            SwanShowed = show;
        }
        //寿司屋
        if (SusiyaManager.Instance != null)
        {
            bool open = GameTime > SusiyaOpenTime && GameTime < SusiyaCloseTime;
            if (open && !SusiyaOpened) SusiyaManager.Instance.OpenShop();
            if (!open && SusiyaOpened) SusiyaManager.Instance.CloseShop();
            SusiyaOpened = open;
        }
        //校門
        if (KoumonGateManager.Instance != null)
        {
            // Set on every check rather than only on change; the gate is open strictly between
            // 21600 and 75600.
            KoumonGateManager.Instance.Open = GameTime > KoumonOpenTime && GameTime < KoumonCloseTime;
        }
    }

    void TimeTextUpdate()
    {
        if (m_TimeText == null) return;
        // Casting truncates to whole seconds. Example: 45296 gives 45296 / 3600 = 12 and 45296 /
        // 60 % 60 = 754 % 60 = 34, shown as 12:34.
        int t = (int)GameTime;
        string[] weekStr = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        // day is 0-based, so the first day is shown as Day 1. week indexes weekStr, where index 0
        // is Sun.
        m_TimeText.text = "Day " + (day + 1) + " " + weekStr[week] + " " + (t / 3600).ToString("00") + ":" + (t / 60 % 60).ToString("00");
    }

    //=====================================================
    //ドア
    //=====================================================

    public void DoorAnimeObjSet(DoorOpen door)
    {
        // The Contains check keeps a door from being stepped twice per frame when it registers
        // again.
        if (!DoorAnimeObjs.Contains(door)) DoorAnimeObjs.Add(door);
    }

    public void DoorAnimeObjDestory(DoorOpen door)
    {
        // Removing a door that is not in the list does nothing.
        DoorAnimeObjs.Remove(door);
    }

    //=====================================================
    //キャラクター
    //=====================================================

    /// <summary>
    /// ChangeCharacterの中の番号。操作キャラでなければ-1
    /// </summary>
    public int GetPlayerNum(GameObject obj)
    {
        // Returns the first slot that holds obj; null slots are skipped, so a null obj gives -1.
        for (int i = 0; i < ChangeCharacter.GetLength(0); i++)
        {
            if (ChangeCharacter[i] != null && ChangeCharacter[i] == obj) return i;
        }
        return -1;
    }

    /// <summary>
    /// Returns the cached number set by Start or ChangeSelectCharacter, without searching.
    /// </summary>
    public int GetPlayerNum()
    {
        return m_CharaNum;
    }

    /// <summary>
    /// Playable slots are searched first, even inactive ones. Other characters are then found with
    /// FindObjectsOfType, which by default returns only active objects.
    /// </summary>
    public GameObject GetCharacterObjFromID(int id)
    {
        for (int i = 0; i < ChangeCharacter.GetLength(0); i++)
        {
            // Every non-null ChangeCharacter slot needs a CharacterStatus, because GetComponent's
            // result is used without a null check.
            if (ChangeCharacter[i] != null && ChangeCharacter[i].GetComponent<CharacterStatus>().ID == id) return ChangeCharacter[i];
        }
        CharacterStatus[] all = FindObjectsOfType<CharacterStatus>();
        for (int i = 0; i < all.GetLength(0); i++)
        {
            if (all[i].ID == id) return all[i].gameObject;
        }
        return null;
    }

    public bool isMixamoModel(GameObject obj)
    {
        // Transform.Find with a name and no path looks only at direct children, so the hips bone
        // must be an immediate child of obj.
        return obj != null && obj.transform.Find("mixamorig:Hips") != null;
    }

    public bool isCatButler(GameObject obj)
    {
        // obj must not be null. A character without a Sit component counts as neither cat butler
        // nor child.
        Sit sit = obj.GetComponent<Sit>();
        return sit != null && sit.GetHeight() == Sit.CharacterHeightTypeID.CatButler;
    }

    public bool isChild(GameObject obj)
    {
        Sit sit = obj.GetComponent<Sit>();
        return sit != null && (sit.GetHeight() == Sit.CharacterHeightTypeID.Small1 || sit.GetHeight() == Sit.CharacterHeightTypeID.Small2);
    }

    public bool InSusiya()
    {
        return SusiyaEnterTrigger != null && SusiyaEnterTrigger.Enter;
    }

    /// <summary>
    /// 操作キャラをChangeCharacter[num]にする。今の操作キャラはNPCに戻る
    /// </summary>
    public void ChangeSelectCharacter(int num)
    {
        // An index out of range or an empty slot leaves the player unchanged.
        if (num < 0 || num >= ChangeCharacter.GetLength(0) || ChangeCharacter[num] == null) return;
        GameObject next = ChangeCharacter[num];

        // Choosing the current character skips the swap and only refreshes m_CharaNum, the status
        // and the position.
        if (next != m_Character)
        {
            GameObject old = m_Character;
            if (old != null)
            {
                //今の操作キャラをNPCに戻す
                EventHandler.ExecuteEvent(old, "OnAllowGameplayInput", false);
                if (old.GetComponent<ControllerHandler>() != null) old.GetComponent<ControllerHandler>().enabled = false;
                if (old.GetComponent<ControlFreak2Input>() != null) old.GetComponent<ControlFreak2Input>().enabled = false;
                old.tag = "Character 1";
                if (old.GetComponent<CharacterAI>() != null) old.GetComponent<CharacterAI>().enabled = true;
            }

            // The slot can hold an inactive object, so it is activated before it is tagged and
            // moved.
            next.SetActive(true);
            next.tag = "Player";
            if (old != null)
            {
                // The new character appears one unit to the old character's right, facing the same
                // way, so the two bodies do not overlap.
                next.transform.SetPositionAndRotation(old.transform.position + old.transform.right, old.transform.rotation);
            }
            m_Character = next;
            m_CharacterController = next.GetComponent<RigidbodyCharacterController>();
            m_CharacterInventory = next.GetComponent<Inventory>();
            m_CharacterAnimatorMonitor = next.GetComponent<AnimatorMonitor>();
            m_Fly = next.GetComponent<Fly>();
            // The steps are the reverse of the old character's: AI off, then both input components
            // on, then gameplay input allowed.
            if (next.GetComponent<CharacterAI>() != null) next.GetComponent<CharacterAI>().enabled = false;
            if (next.GetComponent<ControlFreak2Input>() != null) next.GetComponent<ControlFreak2Input>().enabled = true;
            if (next.GetComponent<ControllerHandler>() != null) next.GetComponent<ControllerHandler>().enabled = true;
            EventHandler.ExecuteEvent(next, "OnAllowGameplayInput", true);

            // The camera and health UI are pointed at the new character; without this they would
            // keep following the old one.
            if (m_CameraController != null)
            {
                m_CameraController.Character = next;
                m_CameraController.Anchor = next.transform;
            }
            if (m_HealthMonitor != null) m_HealthMonitor.AttachCharacter(next);
            CameraStateReset();
            // The renderer cache is rebuilt so SkinnedMeshRendererVisible works on the new
            // character's meshes.
            GetSkinnedMeshRenderer();
        }

        m_CharaNum = num;
        m_CharacterStatus = m_Character.GetComponent<CharacterStatus>();
        PlayerPositionUpdate();
    }

    /// <summary>
    /// プレイヤーをその地点へ移動
    /// </summary>
    public void Warp(Transform point)
    {
        if (point == null || m_Character == null) return;
        m_Character.transform.SetPositionAndRotation(point.position, point.rotation);
        Rigidbody rb = m_Character.GetComponent<Rigidbody>();
        // Clearing the velocity keeps the character from carrying its old movement to the warp
        // point.
        if (rb != null) rb.velocity = Vector3.zero;
        PlayerPositionUpdate();
        CameraStateReset();
    }

    /// <summary>
    /// 倒れたプレイヤーをその場で復活
    /// </summary>
    public void RespawnPlayer()
    {
        if (m_Character == null) return;
        CharacterRespawner res = m_Character.GetComponent<CharacterRespawner>();
        // The character is respawned where it is standing, with its current rotation.
        if (res != null) res.SpawnLocal(m_Character.transform.position, m_Character.transform.rotation);
        CameraStateReset();
    }

    /// <summary>
    /// 見えなくなったNPCは消してダミーに位置を追わせる
    /// </summary>
    public void CharacterUnVisible(GameObject obj)
    {
        // Without a point manager, or for a character with no ID or an ID below zero, the NPC
        // stays active.
        if (CharacterPointManager.Instance == null) return;
        CharacterStatus cs = obj.GetComponent<CharacterStatus>();
        if (cs == null || cs.ID < 0) return;
        // The NPC is turned off only when Add returns an object; a null result leaves it visible.
        if (CharacterPointManager.Instance.Add(obj, cs.ID) != null)
        {
            obj.SetActive(false);
        }
    }

    public void GetSkinnedMeshRenderer()
    {
        if (m_Character == null) return;
        // GetComponentsInChildren skips inactive children by default, so meshes that are inactive
        // at this moment are not cached.
        m_SkinnedMeshRenderers = m_Character.GetComponentsInChildren<SkinnedMeshRenderer>();
    }

    public void SkinnedMeshRendererVisible(bool bl)
    {
        for (int i = 0; i < m_SkinnedMeshRenderers.GetLength(0); i++)
        {
            // true keeps the skinned bounds updated while the mesh is off-screen; false lets Unity
            // skip that work.
            if (m_SkinnedMeshRenderers[i] != null) m_SkinnedMeshRenderers[i].updateWhenOffscreen = bl;
        }
    }

    /// <summary>
    /// プレイヤーへの好感度が変わった：関係ごとの人数を数えて表示する
    /// </summary>
    public void PopCalcBegin()
    {
        if (m_CharacterStatus == null) return;
        int id = m_CharacterStatus.ID;
        if (id < 0) return;
        int lover = 0, friend = 0, pop = 0, enemy = 0;
        CharacterStatus[] all = FindObjectsOfType<CharacterStatus>();
        for (int i = 0; i < all.GetLength(0); i++)
        {
            // Each other character's table is indexed by the player's ID, so the value is how that
            // character likes the player. The player itself, a missing table and a table too short
            // for the ID are skipped.
            if (all[i] == m_CharacterStatus || all[i].Likability == null || id >= all[i].Likability.GetLength(0)) continue;
            int like = all[i].Likability[id];
            // Lover and friend exclude each other, but pop counts everyone at 10 or more. Example:
            // 120 counts as lover and pop, 40 as friend and pop, 5 as none, and -3 as enemy.
            if (like >= LikeLover) lover++;
            else if (like >= LikeFriend) friend++;
            if (like >= LikeAcquaintance) pop++;
            if (like < 0) enemy++;
        }
        if (CanvasInfoManager.Instance != null)
        {
            CanvasInfoManager.Instance.Text_Lover.text = lover.ToString();
            CanvasInfoManager.Instance.Text_Friend.text = friend.ToString();
            CanvasInfoManager.Instance.Text_Enemy.text = enemy.ToString();
            CanvasInfoManager.Instance.Text_Pop.text = pop.ToString();
        }
    }

    //=====================================================
    //シーン
    //=====================================================

    /// <summary>
    /// タイトルへ戻る
    /// </summary>
    public void Title()
    {
        // Time.timeScale is global and stays set across scene loads, so it is reset to avoid the
        // title starting paused or slowed.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Title");
    }
}
