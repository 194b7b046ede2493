using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SocialConnector;

namespace Player
{
    // The town's menus: the buttons of the game-setting menu (warps, view distance, NPC and car switches, students,
    // skip time, share, links), of the system setting (volumes, language, look joystick) and of the back-to-title,
    // help, status and map canvases the core builds; the localised labels; a prop that sounds when hit.
    public static partial class Scenes
    {
        static partial void TownMenus()
        {
            if (UnityEngine.Object.FindObjectOfType<URLManager>() == null) Kit.Obj<URLManager>("URLManager");

            // The menu and map buttons on the operation canvas.
            MenuButton("ButtonMenu", TownSousa, "Menu", b => b.OnClickGameSetting());
            Kit.Button("ButtonMap", TownSousa, () => MapCamera.Instance.Show(true), "Map");

            // The game-setting menu.
            GameObject panel = TownGameSetting;
            MenuButton("ButtonBack", panel, "Back", b => b.OnClickBack());
            MenuButton("ButtonSystem", panel, "System", b => b.OnClickSystem());
            MenuButton("ButtonStatus", panel, "Status", b => b.OnClickStatus());
            MenuButton("ButtonTrophy", panel, "Trophy", b => b.OnClickTrophy());
            MenuButton("ButtonHelp", panel, "Help", b => b.ButtonHelp());
            MenuButton("ButtonNextTime", panel, "Next time", b => b.OnClickNextTime());
            MenuButton("ButtonFarNear", panel, "Near", b => b.OnClick_FarNear());
            MenuButton("ButtonFarAway", panel, "Far", b => b.OnClick_FarAway());
            MenuButton("DropdownCameraFar", panel, "View distance", null);
            MenuButton("ButtonCharaOFF", panel, "All NPC off", b => b.OnClick_CharaOFF(0));
            MenuButton("ButtonBoys", panel, "Boys: ON", b => b.OnClick_CharaBoysOFF(0));
            MenuButton("ButtonGirls", panel, "Girls: ON", b => b.OnClick_CharaGirlsOFF(0));
            MenuButton("ButtonTeacher", panel, "Teacher: ON", b => b.OnClick_CharaTeacherOFF(0));
            MenuButton("ButtonClerk", panel, "Clerk: ON", b => b.OnClick_CharaClerkOFF(0));
            MenuButton("ButtonPolice", panel, "Police: ON", b => b.OnClick_CharaPoliceOFF(0));
            MenuButton("ButtonCar", panel, "Car: ON", b => b.OnClick_CarOFF(0));
            MenuButton("ButtonStudentsMinus", panel, "Students -", b => b.OnClick_StudentsMinus());
            MenuButton("ButtonStudentsPlus", panel, "Students +", b => b.OnClick_StudentsPlus());
            MenuButton("ButtonBugReport", panel, "Bug report", b => b.ButtonOpenURLBugReport("https://example.com/report?app="));
            MenuButton("Button_Language (1)", panel, "Language", b => b.ButtonChangeLanguage());
            MenuButton("ButtonBackToTitle", panel, "Title", b => b.ButtonBackToTitleOnSystenSetting());
            Button share = Kit.Button("ScreenShotShare", panel, null, "Share");
            share.onClick.AddListener(share.gameObject.AddComponent<ScreenShotShare>().StartScreenShot);

            // The 19 warp buttons, one for each OnClickWarp* of ButtonSetting.
            GameObject warps = Kit.Panel("WarpPanel", panel);
            foreach (MethodInfo m in typeof(ButtonSetting).GetMethods().Where(m => m.Name.StartsWith("OnClickWarp")))
            {
                MenuButton(m.Name.Substring("OnClick".Length), warps, m.Name.Substring("OnClickWarp".Length), b => m.Invoke(b, null));
            }

            // The system setting: volumes, language, the look joystick, back.
            GameObject system = TownSystemSetting;
            string[] sliders = { "SliderBGM", "SliderSE", "SliderVoice" };
            for (int i = 0; i < 3; i++)
            {
                Slider slider = Kit.Ui<Slider>(sliders[i], system);
                slider.value = 1f;
                SliderSetting s = slider.gameObject.AddComponent<SliderSetting>();
                slider.onValueChanged.AddListener(i == 0 ? s.OnSlideBGM : i == 1 ? (UnityEngine.Events.UnityAction<float>)s.OnSlideSE : s.OnSlideVoice);
            }
            Toggle look = TownManagers.transform.Find("SystemSettingManager").GetComponent<SystemSettingManager>().LookJoyStickToggle;
            ToggleSetting lookSetting = look.gameObject.AddComponent<ToggleSetting>();
            look.onValueChanged.AddListener(on => lookSetting.OnToggleViewJoyStickON());
            MenuButton("Button_Language", system, "Language", b => b.ButtonChangeLanguage());
            MenuButton("ButtonBack", system, "Back", b => b.OnClickBack());
            MenuButton("ButtonBackToTitle", system, "Title", b => b.ButtonBackToTitleOnSystenSetting());

            // Back to title, help, status and map: their buttons. A window closes through the canvas it sits in
            // (CloseThisWindow), so the menus are canvases of their own.
            foreach (string c in new[] { "Canvas/CanvasGameSetting", "Canvas/CanvasSystemSetting", "Canvas/CanvasHelp", "Canvas/CanvasBackToTitle" })
            {
                Commands.Find(c).AddComponent<Canvas>();
            }
            MenuButton("ButtonTitle", Commands.Find("Canvas/CanvasBackToTitle"), "Title", b => b.ButtonTitle());
            MenuButton("ButtonCancel", Commands.Find("Canvas/CanvasBackToTitle"), "Cancel", b => b.CloseThisWindow());
            MenuButton("ButtonClose", Commands.Find("Canvas/CanvasHelp"), "Close", b => b.CloseThisWindow_AndShowTPC());
            // The status sheet closes on an answer to the choice it waits for, as the choice menu's cancel gives.
            ButtonSentakuSi closeStatus = Kit.Button("ButtonClose", Commands.Find("Canvas/CanvasStatus"), null, "Close").gameObject.AddComponent<ButtonSentakuSi>();
            closeStatus.GetComponent<Button>().onClick.AddListener(() => closeStatus.OnSentakuPress(0));
            MenuButton("ButtonCloseRadar", Commands.Find("Canvas/MapCanvas"), "Close", b => b.ButtonCloseRadar());

            // The labels that follow the language.
            Words("word", Row("Menu", "Menu", "メニュー"), Row("Back", "Back", "戻る"), Row("System", "System", "システム"));
            CanvasUIRedrawManager redraw = Kit.Obj<CanvasUIRedrawManager>("CanvasUIRedrawManager", TownManagers);
            redraw.LocalizeUI = new[] { "Canvas/SousaCanvas/ButtonMenu/Text", "Canvas/CanvasGameSetting/ButtonBack/Text",
                "Canvas/CanvasGameSetting/ButtonSystem/Text" }.Select(p => Commands.Find(p).AddComponent<LocalizeUI>()).ToArray();

            // A prop that sounds when something hits it hard.
            GameObject prop = Kit.Obj("TrashCan");
            prop.transform.position = new Vector3(3, 0, 3);
            prop.AddComponent<BoxCollider>();
            prop.AddComponent<Rigidbody>();
            Kit.Set(prop.AddComponent<ColliderSound>(), "soundfile", "hit1");
        }

        static ButtonSetting MenuButton(string name, GameObject parent, string label, Action<ButtonSetting> click)
        {
            Button button = Kit.Button(name, parent, null, label);
            ButtonSetting setting = button.gameObject.AddComponent<ButtonSetting>();
            if (click != null) button.onClick.AddListener(() => click(setting));
            return setting;
        }
    }
}
