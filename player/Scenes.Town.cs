using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.UI;

namespace Player
{
    // The town "wsimulator", its core: the clock and player (SystemManager), the two made characters, the cast the
    // StudentManager indexes, the managers, the message line, the choice menus and the info canvases. The town's
    // parts (TownMenus ... TownEvents) are built after it and hook onto the objects below.
    public static partial class Scenes
    {
        // The game's central manager ("SystemManager"); parts may set more of its references.
        internal static SystemManager TownSystem;
        // The two made characters, ChangeCharacter[0] ("PlayerBoy", ID 8, the player at start) and [1] ("PlayerGirl", ID 48).
        internal static CharacterStatus TownBoy;
        internal static CharacterStatus TownGirl;
        // The main UI canvas ("Canvas"): parts put their panels and buttons under it.
        internal static GameObject TownCanvas;
        // The operation canvas, SystemManager.m_SousaCanvas ("Canvas/SousaCanvas"): the on-screen buttons.
        internal static GameObject TownSousa;
        // The game setting menu ("Canvas/CanvasGameSetting", CanvasGameSettingManager) and the system setting
        // panel ("Canvas/CanvasSystemSetting", SystemManager.m_CanvasSystemSetting, SystemSettingManager).
        internal static GameObject TownGameSetting;
        internal static GameObject TownSystemSetting;
        // The parent of the managers ("Managers"): parts may add their own managers under it.
        internal static GameObject TownManagers;
        // The students, teachers, clerks and police (StudentManager, "Managers/StudentManager"); their objects are
        // under "Cast". Clerks[0..4] and Polices[0..1] are placed by the shops and the police box.
        internal static StudentManager TownStudents;
        internal static GameObject TownCast;
        // The save (SaveGameManager), the trophies (TrophyManager, one Trophy per Trophy.ID), the seats (ChairManager).
        internal static SaveGameManager TownSave;
        internal static TrophyManager TownTrophies;
        internal static ChairManager TownChairs;
        // The word tables; add rows with Words(table, rows).
        internal static Localize TownLocalize;

        // The cast: six classes of two (a girl at the first ID of each class, a boy eight after), the teachers
        // StudentManager names, five clerks, two police. The made characters are IDs 8 and 48 (StatusManager names them
        // so), kept out of the class lists.
        static readonly int[] ClassFirstIDs = { 1, 17, 33, 49, 65, 81 };
        static readonly string[] TeacherFields = { "Teacher_Kokugo", "Teacher_Kokugo2", "Teacher_Eigo", "Teacher_Rika", "Teacher_Sugaku", "Teacher_Ongaku", "Teacher_Kateika", "Teacher_PC", "Teacher_TaiikuMan1", "Teacher_TaiikuWoMan1", "Teacher_Kyoto" };

        static partial void Town()
        {
            Kit.Obj<Scheduler>("Scheduler");
            SoundManager sound = Kit.Obj<SoundManager>("SoundManager");
            sound.m_AudioMixer = new AudioMixer();
            TownLocalize = Kit.Obj<Localize>("Localize");
            foreach (string table in new[] { "word", "chat", "Name", "Damage", "Die", "shop", "Aisatu" }) Kit.Set(TownLocalize, table, new Localize.Word[0]);
            // Kept from the title; made here when the town is the first scene.
            if (UnityEngine.Object.FindObjectOfType<LoadGameManager>() == null) Kit.Obj<LoadGameManager>("LoadGameManager");
            if (AdsManager.Instance == null)
            {
                Kit.Obj<AdsManager>("AdsManager");
                Kit.Obj<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility");
            }

            GameObject cam = Kit.Obj("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            CameraController cameraController = cam.AddComponent<CameraController>();
            Light light = Kit.Obj<Light>("Directional Light");

            SystemManager sm = TownSystem = Kit.Obj<SystemManager>("SystemManager");
            sm.m_CameraController = cameraController;
            sm.m_HealthMonitor = Kit.Obj<HealthMonitor>("HealthMonitor");
            sm.m_light = light;
            sm.SpotLightShow = Kit.Obj("SpotLightShow", null, false);
            sm.BlobShadow = Kit.Obj("BlobShadow");
            sm.MixamoRagdollBoy = Kit.Obj("MixamoRagdollBoy", null, false);
            sm.MixamoRagdollGirl = Kit.Obj("MixamoRagdollGirl", null, false);

            // The two made characters; the dummies hand over to the characters made in CharaMake when there are any.
            Kit.Obj<CharaMakeTPCManager>("CharaMakeTPCManager");
            TownBoy = Kit.Character("PlayerBoy", null, 8, 0, new Vector3(0, 0, 0), true);
            TownGirl = Kit.Character("PlayerGirl", null, 48, 1, new Vector3(1, 0, 0));
            Kit.Set(TownBoy.gameObject.AddComponent<CharaMakeDummy>(), "CharaNum", 0);
            Kit.Set(TownGirl.gameObject.AddComponent<CharaMakeDummy>(), "CharaNum", 1);
            sm.m_Character = TownBoy.gameObject;
            sm.ChangeCharacter[0] = TownBoy.gameObject;
            sm.ChangeCharacter[1] = TownGirl.gameObject;
            cameraController.Character = TownBoy.gameObject;
            cameraController.Anchor = TownBoy.transform;

            // The warp points SystemManager keeps, one object each under "WarpPoints".
            GameObject warps = Kit.Obj("WarpPoints");
            FieldInfo[] fields = typeof(SystemManager).GetFields().Where(f => f.Name.StartsWith("WarpPoint") && f.FieldType == typeof(Transform)).ToArray();
            for (int i = 0; i < fields.Length; i++)
            {
                GameObject point = Kit.Obj(fields[i].Name, warps);
                point.transform.position = new Vector3(50 * (i + 1), 0, 0);
                fields[i].SetValue(sm, point.transform);
            }

            TownCanvas = Kit.Ui<Canvas>("Canvas", null).gameObject;
            TownManagers = Kit.Obj("Managers");
            TownCast = Kit.Obj("Cast");
            TownUi(sm);
            TownManagersAndCast(sm);
        }

        // The main canvas: time, FPS and car speed, the message line, the choice menus, the speech bubbles, the
        // on-screen buttons, and the info, help, trophy, setting and back-to-title canvases.
        static void TownUi(SystemManager sm)
        {
            GameObject canvas = TownCanvas;
            TownSousa = Kit.Panel("SousaCanvas", canvas);
            sm.m_SousaCanvas = TownSousa;
            sm.m_TimeText = Kit.Label("TimeText", canvas);
            sm.m_FpsText = Kit.Label("FpsText", canvas);
            sm.m_CarSpeedText = Kit.Label("CarSpeedText", canvas);
            sm.m_MessageBoard = Kit.Panel("MessageBoard", canvas);
            sm.m_MessageText = Kit.Label("MessageText", sm.m_MessageBoard);
            sm.m_AbilityIndicatorTexts = Kit.Panel("AbilityIndicatorTexts", canvas);

            sm.m_SentakusiCommandManager = Choices("SentakusiCanvas", canvas);
            sm.m_SentakusiCanvas = sm.m_SentakusiCommandManager.gameObject;
            Kit.Obj<SentakuManager>("SentakuManager", TownManagers).enabled = false;
            // The shop list and the item list: their own choice canvases, woken and then hidden.
            Choices("ShoppingCanvas", canvas).gameObject.AddComponent<ShoppingSentakuManager>().gameObject.AddComponent<OnAwakeUnVisible>();
            Choices("ItemListCanvas", canvas).gameObject.AddComponent<ItemListManager>().gameObject.AddComponent<OnAwakeUnVisible>();
            GameObject talk = Kit.Panel("TalkCanvas", canvas);
            TalkManager talkManager = talk.AddComponent<TalkManager>();
            Kit.Set(talkManager, "OtherText", Kit.Label("OtherText", talk));
            Kit.Set(talkManager, "OtherButton", Kit.Button("OtherButton", talk, () => SystemManager.Instance.ChoiceSentakusi = 9).gameObject);
            talk.AddComponent<OnAwakeUnVisible>();

            sm.ChatUI = new ChatHP_UI[3];
            for (int i = 0; i < sm.ChatUI.Length; i++) sm.ChatUI[i] = ChatBubble("ChatUI" + i, canvas);

            sm.CF2_Canvas = Kit.Panel("CF2_Canvas", canvas);
            sm.CF2_ButtonsAdventure = Kit.Panel("CF2_ButtonsAdventure", sm.CF2_Canvas);
            sm.CF2_ButtonsCar = Kit.Panel("CF2_ButtonsCar", sm.CF2_Canvas, false);
            sm.CF2_ButtonBuy = Kit.Button("CF2_ButtonBuy", sm.CF2_Canvas, sm.OnClickBuy).gameObject;
            sm.CF2_ButtonTalk = Kit.Button("CF2_ButtonTalk", sm.CF2_Canvas, sm.OnClickTalk, null, false).gameObject;
            Kit.Button("CF2_ButtonItem", sm.CF2_Canvas, sm.OnClickItem);
            sm.CF2_LookJoyStick = Kit.Panel("CF2_LookJoyStick", sm.CF2_Canvas);
            // The touch rig, its panel and buttons by the names AMenu finds them; it hides with the control canvas.
            GameObject rig = Kit.Panel("CF2-Panel", Kit.Panel("CF2-Canvas", Kit.Obj("CF2-Opsive-TPC-Rig", sm.CF2_Canvas)));
            foreach (string button in new[] { "Button-Camera", "Fire-Button", "Action-Button", "Jump-Button" }) Kit.Panel(button, rig);
            sm.m_CanvasScore = Kit.Panel("CanvasScore", canvas, false);
            sm.m_CanvasScoreText = Kit.Label("ScoreText", sm.m_CanvasScore);

            // The canvases that hide themselves on Awake and are shown by their Show calls.
            Kit.Label("Text", Kit.Panel("CanvasSystemMassage", canvas)).transform.parent.gameObject.AddComponent<CanvasSystemMassageManager>();
            Kit.Label("Text", Kit.Panel("CanvasTrophyMessage", canvas)).transform.parent.gameObject.AddComponent<CanvasTrophyMessageManager>();
            Kit.Panel("CanvasTrophy", canvas).AddComponent<CanvasTrophyManager>();
            Kit.Panel("CanvasHelp", canvas).AddComponent<CanvasHelpManager>();
            Kit.Panel("CanvasBackToTitle", canvas).AddComponent<CanvasBackToTitle>();

            GameObject info = Kit.Panel("CanvasInfo", canvas);
            CanvasInfoManager infoManager = info.AddComponent<CanvasInfoManager>();
            infoManager.Text_Enemy = Kit.Label("Text_Enemy", info);
            infoManager.Text_Friend = Kit.Label("Text_Friend", info);
            infoManager.Text_Pop = Kit.Label("Text_Pop", info);
            infoManager.Text_Lover = Kit.Label("Text_Lover", info);
            infoManager.Text_Dead = Kit.Label("Text_Dead", info);
            Kit.Set(infoManager, "ImageDead", Kit.Panel("ImageDead", info));
            Kit.Set(infoManager, "MessageProcessing", Kit.Panel("MessageProcessing", info, false));

            TownGameSetting = Kit.Panel("CanvasGameSetting", canvas);
            CanvasGameSettingManager gameSetting = TownGameSetting.AddComponent<CanvasGameSettingManager>();
            gameSetting.AdsMark_Child = AdsMark("AdsMark_Child", TownGameSetting);
            gameSetting.AdsMark_Cat = AdsMark("AdsMark_Cat", TownGameSetting);
            gameSetting.AdsMark_Car1 = AdsMark("AdsMark_Car1", TownGameSetting);
            gameSetting.AdsMark_Car2 = AdsMark("AdsMark_Car2", TownGameSetting);

            TownSystemSetting = sm.m_CanvasSystemSetting = Kit.Panel("CanvasSystemSetting", canvas, false);
            SystemSettingManager systemSetting = Kit.Obj<SystemSettingManager>("SystemSettingManager", TownManagers);
            systemSetting.farCliptext = Kit.Label("FarClipText", TownSystemSetting);
            systemSetting.LookJoyStickToggle = Kit.Ui<Toggle>("LookJoyStickToggle", TownSystemSetting);

            GameObject status = Kit.Panel("CanvasStatus", canvas);
            StatusManager statusManager = status.AddComponent<StatusManager>();
            foreach (string text in new[] { "textName", "textClassroom", "textLife", "textMood", "textMoney", "textCondition", "textHungry", "textIntelligence", "textWantEat", "textArmStrength", "textLegStrength", "textLike", "textHate", "textRelationship" })
            {
                Kit.Set(statusManager, text, Kit.Label(text, status));
            }
            Kit.Set(statusManager, "textClasRoomTitle", Kit.Label("textClasRoomTitle", status, "Class").gameObject);
            Kit.Set(statusManager, "textRelationshipTitle", Kit.Label("textRelationshipTitle", status, "Relationship").gameObject);

            GameObject mapCanvas = Kit.Panel("MapCanvas", canvas);
            MapCamera map = Kit.Obj<MapCamera>("MapCamera");
            map.gameObject.AddComponent<Camera>();
            Kit.Set(map, "MapCanvas", mapCanvas);
            Kit.Set(map, "MarkParent", mapCanvas.transform);
            Kit.Set(map, "MarkGreen", Kit.Panel("MarkGreen", mapCanvas));
            Kit.Set(map, "MarkEnemy", Kit.Panel("MarkEnemy", mapCanvas, false));
        }

        // The managers and the cast they index.
        static void TownManagersAndCast(SystemManager sm)
        {
            GameObject m = TownManagers;
            TownSave = Kit.Obj<SaveGameManager>("SaveGameManager", m);
            TownTrophies = Kit.Obj<TrophyManager>("TrophyManager", m);
            TownTrophies.trophys = ((Trophy.ID[])Enum.GetValues(typeof(Trophy.ID))).Select(id => new Trophy { tID = id }).ToArray();
            Kit.Obj<ItemManager>("ItemManager", m).itemsubs = new ItemSub[0];
            Kit.Obj<TalkListManager>("TalkListManager", m);
            Kit.Obj<ChatManager>("ChatManager", m);
            Kit.Obj<LikeManager>("LikeManager", m);
            Kit.Set(Kit.Obj<MoneyActiveManager>("MoneyActiveManager", m), "Moneys", new GameObject[0]);
            Kit.Set(Kit.Obj<PickupItemActiveManager>("PickupItemActiveManager", m), "Items", new GameObject[0]);
            Kit.Obj<CharacterBaseManager>("CharacterBaseManager", m);

            CarManager cars = Kit.Obj<CarManager>("CarManager", m);
            foreach (string list in new[] { "MyCars", "PatrolCars", "Driver" }) Kit.Set(cars, list, new GameObject[0]);

            // Its weapon types are given by the town's saves part (TownSaves), which shares them between builds.
            WeaponManager weapons = Kit.Obj<WeaponManager>("WeaponManager", m);
            Kit.Set(weapons, "WeaponTest", Kit.Obj("WeaponTest", m, false));

            // The marks over heads are prefabs, copied where they are shown.
            ParticleManager particles = Kit.Obj<ParticleManager>("ParticleManager", m);
            foreach (FieldInfo f in typeof(ParticleManager).GetFields().Where(f => f.FieldType == typeof(ParticleSystem)))
            {
                f.SetValue(particles, Engine.Prefab(f.Name).AddComponent<ParticleSystem>());
            }

            CharacterPointManager points = Kit.Obj<CharacterPointManager>("CharacterPointManager", m);
            // A character's stand-in while off screen; seen (its renderer), it hands the character back.
            GameObject dummy = Kit.Obj<IsRenderedDummy>("CharacterDummy", points.gameObject).gameObject;
            dummy.AddComponent<MeshRenderer>();
            Kit.Set(points, "Dummy", dummy);

            // The students, a girl and a boy a class, asleep until StudentManager's class schedule wakes them. A class
            // numbers its students from its first ID: girls first, boys from the ninth place (the class list's slot 8).
            StudentManager students = TownStudents = Kit.Obj<StudentManager>("StudentManager", m);
            string[] classFields = { "1_1", "1_2", "2_1", "2_2", "3_1", "3_2" };
            int[] classRooms = { 11, 12, 21, 22, 31, 32 };
            for (int c = 0; c < 6; c++)
            {
                GameObject[] list = new GameObject[9];
                for (int i = 0; i < 2; i++)
                {
                    int id = ClassFirstIDs[c] + 8 * i;
                    CharacterStatus s = Kit.Character("Student" + id, TownCast, id, 1 - i, new Vector3(-10 - 2 * i, 0, 10 * c), false, false);
                    s.ClassRoom = classRooms[c];
                    list[8 * i] = s.gameObject;
                }
                typeof(StudentManager).GetField("Students" + classFields[c]).SetValue(students, list);
                Kit.Set(students, "AISet" + classFields[c], Week("AISet" + classFields[c], students.gameObject));
            }
            Kit.Set(students, "AISet_Lunch", Week("AISet_Lunch", students.gameObject));
            Kit.Set(students, "AISet_Holiday", Week("AISet_Holiday", students.gameObject));
            foreach (string one in new[] { "AfterSchool_GotoHome", "AfterSchool_GotoConveni", "AfterSchool_GotoCafe", "Club_BaseBall", "Club_Baske", "Club_Rikujo", "Club_Swim", "Club_Ride", "Club_Book", "Club_StudentCouncil" })
            {
                Kit.Set(students, "AISet_" + one, Schedule("AISet_" + one, students.gameObject));
            }
            Kit.Set(students, "textNumberOfStudents", Kit.Label("NumberOfStudentsText", TownGameSetting));

            int nextId = 97;
            for (int i = 0; i < TeacherFields.Length; i++)
            {
                CharacterStatus t = Kit.Character(TeacherFields[i], TownCast, nextId++, i % 2, new Vector3(30, 0, -3 * i));
                t.Age = 40;
                typeof(StudentManager).GetField(TeacherFields[i]).SetValue(students, t.gameObject);
            }
            students.Clerks = new GameObject[5];
            for (int i = 0; i < 5; i++) students.Clerks[i] = Kit.Character("Clerk" + i, TownCast, nextId++, i % 2, new Vector3(60, 0, 3 * i)).gameObject;
            students.Polices = new GameObject[2];
            for (int i = 0; i < 2; i++) students.Polices[i] = Kit.Character("Police" + i, TownCast, nextId++, i, new Vector3(90, 0, 3 * i)).gameObject;
            students.MobOthers = new GameObject[0];

            // The police that come when called: templates copied at the spawn points, kept under "PoliceParent".
            PoliceManager police = Kit.Obj<PoliceManager>("PoliceManager", m);
            Kit.Set(police, "PoliceMan", Kit.Character("PoliceMan", police.gameObject, -1, 0, Vector3.zero, false, false).gameObject);
            Kit.Set(police, "PoliceWoman", Kit.Character("PoliceWoman", police.gameObject, -1, 1, Vector3.zero, false, false).gameObject);
            Kit.Set(police, "PoliceParent", Kit.Obj("PoliceParent"));
            Kit.Set(police, "PatoCars", new GameObject[0]);
            foreach (string spawn in new[] { "SpawnPoint", "SpawnPointSchool", "SpawnPointKoban" })
            {
                Transform[] at = new Transform[3];
                for (int i = 0; i < 3; i++)
                {
                    at[i] = Kit.Obj(spawn + i, police.gameObject).transform;
                    at[i].position = new Vector3(90 + 5 * i, 0, spawn.Length);
                }
                Kit.Set(police, spawn, at);
            }

            // The seats of the classrooms (by ChairManager.GetIDClassroomChair) and of the special rooms (by GetID).
            ChairManager chairs = TownChairs = Kit.Obj<ChairManager>("ChairManager", m);
            GameObject seats = Kit.Obj("Seats");
            chairs.ClassroomChair = new SitObject[chairs.GetIDClassroomChair(ClassFirstIDs[5] + 8) + 1];
            foreach (int id in ClassFirstIDs.SelectMany(first => new[] { first, first + 8 }).Concat(new[] { 8, 48 }))
            {
                chairs.ClassroomChair[chairs.GetIDClassroomChair(id)] = Kit.Seat("ClassroomChair" + id, seats, new Vector3(-20, 0, id));
            }
            foreach (string room in new[] { "OngakuChair", "RikaChair", "KateikaChair", "TosyoChair", "BijutsuChair", "PCChair", "SeitokaiChair" })
            {
                SitObject[] row = { Kit.Seat(room + "0", seats, Vector3.zero), Kit.Seat(room + "1", seats, Vector3.zero) };
                typeof(ChairManager).GetField(room).SetValue(chairs, row);
            }
        }

        // A choice canvas: a SentakusiCommandManager with its title and ten option buttons (ButtonSentakuSi
        // presses 1..10, as many as the item list fills) and a cancel button (0).
        static SentakusiCommandManager Choices(string name, GameObject canvas)
        {
            GameObject choice = Kit.Panel(name, canvas);
            SentakusiCommandManager command = choice.AddComponent<SentakusiCommandManager>();
            GameObject title = Kit.Panel("TitleObj", choice);
            command.Title = Kit.Label("Title", title);
            Kit.Set(command, "TitleObj", title);
            ButtonSentakuSi press = choice.AddComponent<ButtonSentakuSi>();
            command.Sentakusi = new Button[10];
            for (int i = 0; i < 10; i++)
            {
                int n = i + 1;
                command.Sentakusi[i] = Kit.Button("Sentakusi" + n, choice, () => press.OnSentakuPress(n));
            }
            Kit.Button("Cancel", choice, () => press.OnSentakuPress(0));
            return command;
        }

        // A speech bubble: the name, the bubble text, the health slider and the subtitle line.
        static ChatHP_UI ChatBubble(string name, GameObject canvas)
        {
            Slider slider = Kit.Ui<Slider>(name, canvas);
            ChatHP_UI ui = slider.gameObject.AddComponent<ChatHP_UI>();
            Kit.Set(ui, "canvas", canvas.GetComponent<Canvas>());
            Kit.Label("Name", slider.gameObject);
            Kit.Label("ChatText", Kit.Panel("Fukidashi", slider.gameObject));
            Kit.Set(ui, "Jimaku", Kit.Label(name + "Jimaku", canvas).gameObject);
            return ui;
        }

        static ButtonAdsPlay AdsMark(string name, GameObject parent)
        {
            ButtonAdsPlay mark = Kit.Obj<ButtonAdsPlay>(name, parent);
            Kit.Set(mark, "PlayMark", Kit.Panel("PlayMark", mark.gameObject));
            return mark;
        }

        // A day schedule (empty until a part gives it entries) and one for each day of the week (index = week).
        static CharacterAI_Set Schedule(string name, GameObject parent)
        {
            CharacterAI_Set set = Kit.Obj<CharacterAI_Set>(name, parent);
            set.AItime = new CharacterAI_Set.CharacterAI_TimeExt[0];
            return set;
        }

        static CharacterAI_Set[] Week(string name, GameObject parent)
        {
            return Enumerable.Range(0, 7).Select(w => Schedule(name + "_" + w, parent)).ToArray();
        }

        // Adds rows to one of Localize's word tables ("word", "chat", "Name", "Damage", "Die", "shop", "Aisatu").
        internal static void Words(string table, params Localize.Word[] rows)
        {
            FieldInfo field = typeof(Localize).GetField(table, BindingFlags.NonPublic | BindingFlags.Instance);
            Localize.Word[] old = (Localize.Word[])field.GetValue(TownLocalize);
            field.SetValue(TownLocalize, old.Concat(rows).ToArray());
        }
    }
}
