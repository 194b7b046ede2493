using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;
using Opsive.ThirdPersonController.Integrations.EVP;

namespace Player
{
    // The character making: the two avatars (boy 0, girl 1) with their faces, hair, glasses and accessories, the item
    // lists with their ad marks, the colour and eye lists, the video-unlock window and the ad window before the start.
    // Also the avatars' shared data (LoadGameLaunch builds them too) and the title's start and ad window (TitleAds).
    public static partial class Scenes
    {
        static readonly string[] ClothBoy = { "Boku", "", "swim_otoko", "enji_otoko ", "costume_dog", "cosutume_cat", "sentai_otoko", "MobMan_Hakutyou2", "", "", "", "", "taxido_otoko", "", "otoko_shifuku_tshirts", "otoko_shifuku_tanpan", "" };
        static readonly string[] ClothGirl = { "tamakiItokoBody", "MobGirlGymCloth", "Girl_SwimSchool", "2_enji_f", "costume_dog", "cosutume_cat", "2_sentai", "MobGirl_Hakutyou", "MobGirl_Nurse ", "", "", "", "2_sifuku_red_onepi 1 ", "2_sifuku_white_brausu " };
        // The colour numbers CharaMakeManager.GetChangeColor knows.
        static readonly int[] ColorCodes = { 1, 2, 3, 4, 5, 11, 12, 13, 14, 15, 21, 22, 23, 24, 25, 31, 32, 33, 34, 35, 41, 42, 43, 44, 45, 51, 52, 53, 54, 55, 61, 62, 63, 64, 65, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87 };

        static partial void CharaMake()
        {
            Camera cam = Kit.Obj<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 1.2f, 3f);
            cam.gameObject.AddComponent<CameraLookAtTargetFreeze>().enabled = false;
            Kit.Obj<SoundManager>("SoundManager").m_AudioMixer = new AudioMixer();
            Localize localize = Kit.Obj<Localize>("Localize");
            foreach (string table in new[] { "word", "chat", "Name", "Damage", "Die", "shop", "Aisatu" }) Kit.Set(localize, table, new Localize.Word[0]);
            if (AdmobManager.Instance == null) Kit.Obj<AdmobManager>("AdmobManager");
            // Kept from the title; made here when this is the first scene.
            if (AdsManager.Instance == null)
            {
                Kit.Obj<AdsManager>("AdsManager");
                Kit.Obj<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility");
            }
            Kit.Obj<SaveCharaMakeManager>("SaveCharaMakeManager");
            GameObject message = Kit.Ui<Canvas>("CanvasSystemMassage", null).gameObject;
            message.AddComponent<CanvasSystemMassageManager>();
            Kit.Ui<Text>("Text", message);

            // The lists' manager wakes before the maker, which shows the banner when it finds the lists.
            GameObject canvas = Kit.Ui<Canvas>("Canvas", null).gameObject;
            CharaMakeCanvasManager lists = Kit.Obj<CharaMakeCanvasManager>("CharaMakeCanvasManager", canvas);
            ButtonSetting buttons = Kit.Obj<ButtonSetting>("ButtonSetting", canvas);
            CharaMakeManager maker = Avatars();

            // The item lists: one button a number, calling the lock-checked change; "Skip" marks a number with no item.
            GameObject content;
            Kit.Set(lists, "scroll_ClothBoy", Scroll("Scroll View Cloth (Boy)", canvas, out content));
            for (int i = 0; i < ClothBoy.Length; i++) Item(content, "Button (" + i + ")" + (ClothBoy[i] == "" ? " Skip" : ""), i, (b, n) => b.ButtonShowUnlockCloth(n));
            Kit.Set(lists, "scroll_ClothGirl", Scroll("Scroll View Cloth (Girl)", canvas, out content));
            for (int i = 0; i < ClothGirl.Length; i++) Item(content, "Button (" + (i == 1 ? "1Girl" : i.ToString()) + ")" + (ClothGirl[i] == "" ? " Skip" : ""), i, (b, n) => b.ButtonShowUnlockCloth(n));
            Kit.Set(lists, "scroll_HairBoy", Scroll("Scroll View Hair (Boy)", canvas, out content));
            for (int i = 0; i < maker.Hair[0].List.Length; i++) Item(content, "Button (" + i + ")", i, (b, n) => b.ButtonShowUnlockHair(n));
            Kit.Set(lists, "scroll_HairGirl", Scroll("Scroll View Hair (Girl)", canvas, out content));
            for (int i = 0; i < maker.Hair[1].List.Length; i++) Item(content, "Button (" + i + ")", i, (b, n) => b.ButtonShowUnlockHair(n));
            Kit.Set(lists, "scroll_Glass", Scroll("Scroll View Glasses", canvas, out content));
            for (int i = 0; i < maker.Glasses.Count; i++) Item(content, "Button (" + i + ")", i, (b, n) => b.ButtonShowUnlockGlasses(n));
            Kit.Set(lists, "scroll_Acce", Scroll("Scroll View Acce", canvas, out content));
            for (int i = 0; i < maker.HairAcce.Count; i++) Item(content, "Button (" + i + ")", i, (b, n) => b.ButtonShowUnlockAcce(n));
            Kit.Set(lists, "scroll_Eye", Scroll("Scroll View Eye", canvas, out content));
            foreach (string label in new[] { "Setumei_AttackPower", "Setumei_SpecialAttack", "Setumei_NoWeapons", "Setumei_PistolUp", "Setumei_JumpPower", "Setumei_MoveSpeed" })
            {
                Kit.Set(lists, label, Kit.Ui<Text>(label, canvas, false).gameObject);
            }

            // The colour and eye lists, and the switch between a costume's first and second material.
            GameObject colors = Scroll("ScrollViewColor", canvas, out content);
            foreach (int code in ColorCodes) Kit.Button("Color" + code, content, () => buttons.ButtonChangeColor(code));
            GameObject eyes = Scroll("ScrollViewEyeMate", canvas, out content);
            for (int i = 1; i <= 10; i++)
            {
                int n = i;
                Kit.Button("Eye" + n, content, () => buttons.ButtonChangeEyeMate(n));
            }
            Kit.Set(maker, "ScrollViewColor", colors);
            Kit.Set(maker, "ScrollViewEyeMate", eyes);
            Kit.Set(maker, "ButtonMate1", Kit.Button("ButtonMate1", canvas, () => buttons.ButtonChangeEditingMaterial(0)).gameObject);
            Kit.Set(maker, "ButtonMate2", Kit.Button("ButtonMate2", canvas, () => buttons.ButtonChangeEditingMaterial(1)).gameObject);

            // The panel buttons, the name, the start and the way back.
            Kit.Button("ButtonCloth", canvas, buttons.ButtonChangeCloth);
            Kit.Button("ButtonHair", canvas, buttons.ButtonChangeHair);
            Kit.Button("ButtonGlasses", canvas, buttons.ButtonChangeGlasses);
            Kit.Button("ButtonAcce", canvas, buttons.ButtonChangeAcce);
            Kit.Button("ButtonEye", canvas, buttons.ButtonChangeEye);
            Kit.Button("ButtonFace", canvas, buttons.ButtonChangeFace);
            Kit.Button("ButtonGender", canvas, buttons.ButtonChangeGender);
            Kit.Button("ButtonStart", canvas, () => buttons.Button_ShowCanvasVideoAd(2));
            Kit.Button("ButtonTitle", canvas, buttons.ButtonTitleOnCharaMake);
            InputField name = Kit.Ui<InputField>("InputField", canvas);
            name.gameObject.AddComponent<InputManager>();

            // The window that unlocks an item by a video (its item set in the inspector), and the ad window.
            GameObject unlock = Kit.Ui<Canvas>("CanvasPlayMovieUnlock", null, false).gameObject;
            CanvasAdsUnlockManager which = unlock.AddComponent<CanvasAdsUnlockManager>();
            which.Unlocktype = CanvasAdsUnlockManager.Type.Cloth;
            which.UnlockNum = 2;
            ButtonSetting play = Kit.Obj<ButtonSetting>("ButtonUnlock", unlock);
            play.gameObject.AddComponent<Button>().onClick.AddListener(play.ButtonUnlock);
            maker.CanvasPlayMovieUnlock = unlock;
            VideoAdWindow();
        }

        // The two avatars' maker with the parts it indexes. The costumes come from Resources (CharaMakeBoy/, CharaMakeGirl/,
        // and the playable CharaPlayerBoy/, CharaPlayerGirl/), the rest are prefabs here.
        static CharaMakeManager Avatars()
        {
            DressCostumes();
            CharaMakeManager maker = Kit.Obj<CharaMakeManager>("CharaMakeManager");
            maker.Face = new List<CharaMakeManager.ValueList> { Parts("FaceBoy", 2, Face), Parts("FaceGirl", 2, Face) };
            maker.Hair = new List<CharaMakeManager.ValueList> { Parts("HairBoy", 3, Part), Parts("HairGirl", 3, Part) };
            maker.Glasses = new List<GameObject> { null, Part("Glasses_Maru"), Part("Glasses_Sun") };
            maker.HairAcce = new List<GameObject> { null, Part("Acce_Mugiwara"), Part("Acce_CatEar") };
            Kit.Set(maker, "HeadPos", new Vector3(0, -0.02f, 0));
            Transform[] face = new Transform[2], body = new Transform[2];
            for (int c = 0; c < 2; c++)
            {
                face[c] = Kit.Obj("CameraTargetFace" + c).transform;
                face[c].position = new Vector3(0, 1.5f, 0);
                body[c] = Kit.Obj("CameraTargetBody" + c).transform;
                body[c].position = new Vector3(0, 0.9f, 0);
            }
            Kit.Set(maker, "CameraTargetFace", face);
            Kit.Set(maker, "CameraTargetBody", body);
            return maker;
        }

        static CharaMakeManager.ValueList Parts(string name, int count, Func<string, GameObject> make)
        {
            GameObject[] list = new GameObject[count];
            for (int i = 0; i < count; i++) list[i] = make(name + i);
            return new CharaMakeManager.ValueList(list);
        }

        // A part prefab with its recolourable material.
        static GameObject Part(string name)
        {
            GameObject g = Engine.Prefab(name);
            g.AddComponent<MaterialChangeColorInfo>().m_mate = new[] { new Material { name = name } };
            return g;
        }

        // A face prefab: its pupil holds the eye material (hue, saturation, value).
        static GameObject Face(string name)
        {
            GameObject g = Engine.Prefab(name);
            Material eye = new Material { name = name + "_eye" };
            eye.SetFloat("_Hue", 0);
            Engine.Prefab("pupil", g.transform).AddComponent<MaterialChangeColorInfo>().m_mate = new[] { eye };
            return g;
        }

        // The costume placeholders of Resources get their shape once per run: an avatar body to dress ("Make"), or the
        // playable character the town takes over ("Player").
        static void DressCostumes()
        {
            foreach (string folder in new[] { "CharaMakeBoy", "CharaMakeGirl", "CharaPlayerBoy", "CharaPlayerGirl" })
            {
                foreach (GameObject g in Resources.LoadAll<GameObject>(folder))
                {
                    if (g.GetComponent<Animator>() != null) continue;
                    if (folder.StartsWith("CharaMake")) Costume(g);
                    else Playable(g);
                }
            }
        }

        static void Bones(GameObject g)
        {
            Engine.Prefab("Mesh", g.transform).AddComponent<SkinnedMeshRenderer>();
            Transform bone = Engine.Prefab("root", g.transform).transform;
            foreach (string b in new[] { "Hips", "Spine", "Chest", "UpperChest", "Neck", "Head" }) bone = Engine.Prefab(b, bone).transform;
            Transform hips = g.transform.Find("root/Hips");
            foreach (string b in new[] { "LeftFoot", "RightFoot", "LeftUpperLeg", "RightUpperLeg", "LeftLowerLeg", "RightLowerLeg" }) Engine.Prefab(b, hips);
            foreach (string b in new[] { "LeftUpperArm", "RightUpperArm", "LeftLowerArm", "RightLowerArm" }) Engine.Prefab(b, hips.Find("Spine/Chest"));
            g.AddComponent<Animator>();
        }

        // An avatar body: the school uniforms have two recolourable materials, the other costumes one; the red
        // tracksuit has a hat.
        static void Costume(GameObject g)
        {
            Bones(g);
            bool uniform = g.name.StartsWith("Boku") || g.name.StartsWith("tamakiItoko");
            MaterialChangeColorInfo info = g.AddComponent<MaterialChangeColorInfo>();
            info.m_mate = uniform ? new[] { new Material { name = g.name + "_top" }, new Material { name = g.name + "_bottom" } } : new[] { new Material { name = g.name } };
            info.StartColorNum = uniform ? new[] { 3, 63 } : new[] { 3 };
            info.StartColor = uniform ? new[] { new Color(126 / 255f, 126 / 255f, 126 / 255f), new Color(0, 99 / 255f, 182 / 255f) } : new[] { new Color(126 / 255f, 126 / 255f, 126 / 255f) };
            if (g.name.Contains("enji")) info.HairAcce = Engine.Prefab("Hat", g.transform.Find("root/Hips/Spine/Chest/UpperChest/Neck/Head"));
        }

        // The playable character made from a costume: the components the town's characters have.
        static void Playable(GameObject g)
        {
            Bones(g);
            g.AddComponent<BoneScriptAnimation>().enabled = false;
            GameObject jet = Engine.Prefab("JetPack", g.transform.Find("root/Hips/Spine"));
            Engine.Prefab("JetPackFire", jet.transform).AddComponent<JetPackFireN.JetPackFire>();
            Engine.Prefab("JetPack", jet.transform).AddComponent<JetPackOpenClose>();
            g.transform.Find("Mesh").gameObject.AddComponent<IsRendered>();
            foreach (Type t in new[]
            {
                typeof(Rigidbody), typeof(CapsuleCollider), typeof(AnimatorMonitor), typeof(RigidbodyCharacterController),
                typeof(CharacterHealth), typeof(CharacterRespawner), typeof(Inventory), typeof(InventoryHandler),
                typeof(ControllerHandler), typeof(CharacterIK), typeof(CharacterFootsteps), typeof(NavMeshAgent),
                typeof(NavMeshAgentBridge), typeof(AIAgent), typeof(RagdollGenerater), typeof(EnemyHitTrigger), typeof(Sit),
                typeof(Sleep), typeof(GenericAnime), typeof(GenericAction), typeof(Generic), typeof(Fall), typeof(Die),
                typeof(Dive), typeof(Swim), typeof(Fly), typeof(Ride), typeof(PickupItem), typeof(DriveEdyVehicle),
                typeof(SegwayRide), typeof(Carry), typeof(ControlFreak2Input), typeof(CharacterStatus), typeof(ChatEvent),
                typeof(CharacterAI_Time), typeof(CharacterAI)
            })
            {
                g.AddComponent(t);
            }
        }

        // A scroll list "name/Viewport/Content"; returns the list, content its item holder.
        static GameObject Scroll(string name, GameObject canvas, out GameObject content)
        {
            GameObject scroll = Kit.Ui<Image>(name, canvas).gameObject;
            content = Kit.Ui<RectTransform>("Content", Kit.Ui<RectTransform>("Viewport", scroll).gameObject).gameObject;
            return scroll;
        }

        // An item button: its ButtonSetting call with the item's number, and the mark shown while the item is locked.
        static void Item(GameObject content, string name, int number, Action<ButtonSetting, int> click)
        {
            Button b = Kit.Button(name, content, null);
            ButtonSetting setting = b.gameObject.AddComponent<ButtonSetting>();
            b.onClick.AddListener(() => click(setting, number));
            Kit.Set(b.gameObject.AddComponent<ButtonAdsPlay>(), "PlayMark", Kit.Ui<Image>("PlayMark", b.gameObject).gameObject);
        }

        // The window offering a video before a start (CanvasPlayVideoAd hides itself when it wakes).
        static void VideoAdWindow()
        {
            GameObject window = Kit.Ui<Canvas>("CanvasPlayVideoAd", null).gameObject;
            window.AddComponent<CanvasPlayVideoAd>();
            ButtonSetting play = Kit.Obj<ButtonSetting>("ButtonPlayAds", window);
            play.gameObject.AddComponent<Button>().onClick.AddListener(play.Button_PlayAdsWindowOnStart);
            ButtonSetting close = Kit.Obj<ButtonSetting>("ButtonClose", window);
            close.gameObject.AddComponent<Button>().onClick.AddListener(close.CloseThisWindow);
        }

        // The title's part for the starts: the ButtonSetting its start buttons call (new game, load, character making)
        // and the video window before a start; Title() calls it.
        static void TitleAds()
        {
            Kit.Obj<ButtonSetting>("ButtonSetting", Commands.Find("Canvas"));
            VideoAdWindow();
        }
    }
}
