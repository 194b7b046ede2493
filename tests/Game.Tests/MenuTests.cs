/*
 * Exercises the in-game menu end to end. Each test loads a scene through Play.Start, presses
 * buttons with command lines of the form "call <object> <component> <method> [argument]" or "run
 * <seconds>" through Play.Type, and then checks active flags, label texts, Time.timeScale, manager
 * fields and saved keys. Many command sequences begin with Menu so that the settings panel is open
 * before its buttons are pressed. Printed is used where the game reports through Console.Out
 * rather than through the command output, as the share sheet and URL opening do.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // Issue 10: in-game menu (A9), warps (A10), game settings (A11), back to title (A13), status and info (A15),
    // map (A16), share and links (A17).
    public class MenuTests : Play
    {
        /// <summary>
        /// Opens the settings menu by invoking OnClickGameSetting on the ButtonSetting component of
        /// ButtonMenu, and is passed as the first line of many Type calls.
        /// </summary>
        const string Menu = "call ButtonMenu ButtonSetting OnClickGameSetting";

        /// <summary>
        /// Reads activeSelf, the object's own flag, so an object under an inactive parent still
        /// counts as active; checks of a whole chain, as after closing help, test each level
        /// separately.
        /// </summary>
        static bool Active(string path)
        {
            return Find(path).activeSelf;
        }

        static string TextOf(string path)
        {
            // Assumes the object carries a UI Text; without one, GetComponent returns null and the
            // test fails on the dereference.
            return Find(path).GetComponent<Text>().text;
        }

        // Runs the commands while the console is captured; returns what the game printed.
        string Printed(params string[] lines)
        {
            // Only Console.Out is swapped and the Commands writer used by Type is untouched, so
            // the result holds just what game code wrote to the console.
            TextWriter old = Console.Out;
            var captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                Type(lines);
            }
            finally
            {
                // Restoring in finally keeps a failing command from leaving the console redirected
                // for later tests.
                Console.SetOut(old);
            }
            return captured.ToString();
        }

        // A9: the menu opens over the game; system (its language change redrawn and kept), help and trophy panels
        // open from it and close back to the game.
        [Fact]
        public void MenuPanelsOpenAndCloseBackToTheGame()
        {
            Start("wsimulator");
            Type(Menu);
            Assert.True(Active("Canvas/CanvasGameSetting"));
            Assert.False(Active("Canvas/SousaCanvas"));
            Type("call Canvas/CanvasGameSetting/ButtonSystem ButtonSetting OnClickSystem");
            Assert.True(Active("Canvas/CanvasSystemSetting"));
            Assert.False(Active("Canvas/CanvasGameSetting"));
            // The language button switches to Japanese: the main menu label is redrawn at once,
            // and after Back the choice is found under the "CurrentLanguage" save key.
            Type("call Canvas/CanvasSystemSetting/Button_Language ButtonSetting ButtonChangeLanguage");
            Assert.Equal("メニュー", TextOf("Canvas/SousaCanvas/ButtonMenu/Text"));
            Type("call Canvas/CanvasSystemSetting/ButtonBack ButtonSetting OnClickBack");
            Assert.False(Active("Canvas/CanvasSystemSetting"));
            Assert.True(Active("Canvas/SousaCanvas"));
            Assert.Equal("Japanese", ES2.Load<string>("CurrentLanguage"));

            // Help pauses the game with Time.timeScale 0 and hides the touch controls canvas, and
            // closing it must restore both.
            Type(Menu, "call ButtonHelp ButtonSetting ButtonHelp");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Active("Canvas/CanvasHelp"));
            Assert.False(Active("Canvas/CF2_Canvas"));
            Type("call Canvas/CanvasHelp/ButtonClose ButtonSetting CloseThisWindow_AndShowTPC");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("Canvas/CanvasHelp"));
            Assert.True(Active("Canvas") && Active("Canvas/CF2_Canvas") && Active("Canvas/SousaCanvas"));

            // The trophy panel replaces the settings panel rather than opening over it.
            Type(Menu, "call ButtonTrophy ButtonSetting OnClickTrophy");
            Assert.True(Active("Canvas/CanvasTrophy"));
            Assert.False(Active("Canvas/CanvasGameSetting"));
        }

        // A10: each of the 19 warp buttons puts the player on its warp point and closes the menu.
        [Fact]
        public void EveryWarpButtonMovesThePlayerAndClosesTheMenu()
        {
            Start("wsimulator");
            SystemManager sm = SystemManager.Instance;
            // Warp handlers are found by reflection over public methods, so a handler added or
            // removed changes the count of 19 and fails here first.
            MethodInfo[] warps = typeof(ButtonSetting).GetMethods().Where(m => m.Name.StartsWith("OnClickWarp")).ToArray();
            Assert.Equal(19, warps.Length);
            foreach (MethodInfo m in warps)
            {
                // A handler OnClickWarpX gives place X, which names both the button object WarpX
                // and the SystemManager field WarpPointX.
                string place = m.Name.Substring("OnClickWarp".Length);
                Type(Menu, "call Warp" + place + " ButtonSetting " + m.Name);
                // GetField finds only public fields; a handler without a matching WarpPoint field
                // yields null here and throws, failing the test.
                Transform point = (Transform)typeof(SystemManager).GetField("WarpPoint" + place).GetValue(sm);
                Assert.Equal(point.position, sm.m_Character.transform.position);
                // Mx is expected to follow the warp target's x as well as the character's
                // position.
                Assert.Equal(point.position.x, sm.Mx);
                Assert.False(Active("Canvas/CanvasGameSetting"));
                Assert.True(Active("Canvas/SousaCanvas"));
            }
        }

        // A11: view distance steps down and up within 50..280 and the dropdown picks one; each shows and keeps it,
        // and the saved distance comes back at the next start.
        [Fact]
        public void ViewDistanceStepsAndIsSavedWithTheGame()
        {
            Start("wsimulator");
            // Dropdown index 3 selects 140, which is applied straight to the main camera's far
            // clip plane.
            Type(Menu, "call DropdownCameraFar ButtonSetting OnDropdownChanged_CameraFar 3");
            Assert.Equal(140f, Camera.main.farClipPlane);
            // One step nearer from 140 gives 100, shown as "100m".
            Type("call ButtonFarNear ButtonSetting OnClick_FarNear");
            Assert.Equal("100m", TextOf("FarClipText"));
            // Three more steps end at 50, the lower limit of the range.
            Type("call ButtonFarNear ButtonSetting OnClick_FarNear", "call ButtonFarNear ButtonSetting OnClick_FarNear",
                "call ButtonFarNear ButtonSetting OnClick_FarNear");
            Assert.Equal(50f, SystemManager.DisplayDistance);
            // One step further away from 50 gives 70.
            Type("call ButtonFarAway ButtonSetting OnClick_FarAway");
            Assert.Equal(70f, Camera.main.farClipPlane);
            // Index 4 followed by two steps away ends at 280, the upper limit.
            Type("call DropdownCameraFar ButtonSetting OnDropdownChanged_CameraFar 4", "call ButtonFarAway ButtonSetting OnClick_FarAway",
                "call ButtonFarAway ButtonSetting OnClick_FarAway");
            Assert.Equal(280f, Camera.main.farClipPlane);
            // Index 9 leaves 280 in place, so an index past the options does not change the
            // distance.
            Type("call DropdownCameraFar ButtonSetting OnDropdownChanged_CameraFar 9");
            Assert.Equal(280f, Camera.main.farClipPlane);
            // Index 1 selects 70, and the label and the static DisplayDistance change together.
            Type("call DropdownCameraFar ButtonSetting OnDropdownChanged_CameraFar 1");
            Assert.Equal("70m", TextOf("FarClipText"));
            Assert.Equal(70f, SystemManager.DisplayDistance);

            // The system save is written, the engine reset drops every loaded object, and the
            // static is forced back to 140, so the 70 seen after the new start can only come from
            // the save folder.
            SaveGameManager.Instance.SaveSystem();
            Engine.Reset();
            SystemManager.DisplayDistance = 140f;
            Start("wsimulator");
            Assert.Equal(70f, Camera.main.farClipPlane);
            Assert.Equal("70m", TextOf("FarClipText"));
        }

        // A11: the group switches hide and bring back their NPCs and flip their labels; all-off hides every NPC and
        // the other main character; the car switch keeps its state and hides the traffic car; students step between Max and VeryLittle.
        [Fact]
        public void GroupSwitchesStudentsJoystickAndSkipTime()
        {
            Start("wsimulator");
            // The trailing 0 is passed as the handler's argument; the same call acts as a toggle,
            // so the second press turns the police back on.
            Type(Menu, "call ButtonPolice ButtonSetting OnClick_CharaPoliceOFF 0");
            Assert.Equal("Police: OFF", TextOf("Canvas/CanvasGameSetting/ButtonPolice/Text"));
            Assert.False(Active("Police0") || Active("Police1"));
            Type("call ButtonPolice ButtonSetting OnClick_CharaPoliceOFF 0");
            Assert.Equal("Police: ON", TextOf("Canvas/CanvasGameSetting/ButtonPolice/Text"));
            Assert.True(Active("Police0") && Active("Police1"));
            // Switching clerks off leaves the police as they were, because each group switch
            // touches only its own characters.
            Type("call ButtonClerk ButtonSetting OnClick_CharaClerkOFF 0");
            Assert.False(Active("Clerk0"));
            Assert.True(Active("Police0"));

            // Car off is kept in SystemSettingManager.CarON as well as on the label, and the
            // traffic car is hidden.
            Type("call ButtonCar ButtonSetting OnClick_CarOFF 0");
            Assert.Equal("Car: OFF", TextOf("Canvas/CanvasGameSetting/ButtonCar/Text"));
            Assert.False(SystemSettingManager.Instance.CarON);
            Assert.False(Active("TrafficCar1"));

            StudentManager students = StudentManager.Instance;
            // One step down from the scene's starting count gives Normal, whose label is only the
            // count in brackets, like "(12)".
            Type("call ButtonStudentsMinus ButtonSetting OnClick_StudentsMinus");
            Assert.Equal(StudentManager.HowMany.Normal, students.NumberOfStudents);
            Assert.Matches(@"^\(\d+\)$", TextOf("NumberOfStudentsText"));
            // Four steps up reach Max, labelled "Max(" followed by the count.
            for (int i = 0; i < 4; i++) Type("call ButtonStudentsPlus ButtonSetting OnClick_StudentsPlus");
            Assert.Equal(StudentManager.HowMany.Max, students.NumberOfStudents);
            Assert.StartsWith("Max(", TextOf("NumberOfStudentsText"));
            // Six steps down from Max end at VeryLittle, the lowest level.
            for (int i = 0; i < 6; i++) Type("call ButtonStudentsMinus ButtonSetting OnClick_StudentsMinus");
            Assert.Equal(StudentManager.HowMany.VeryLittle, students.NumberOfStudents);

            // All-off hides every NPC and the other main character but keeps PlayerBoy, the one
            // being played.
            Type("call ButtonCharaOFF ButtonSetting OnClick_CharaOFF 0");
            Assert.False(Active("PlayerGirl") || Active("Police0") || Active("Teacher_Rika"));
            Assert.True(Active("PlayerBoy"));

            // Setting isOn directly, with no command, is expected to run the toggle's listener,
            // which updates CF2_LookJoyStickON and the joystick object.
            SystemSettingManager.Instance.LookJoyStickToggle.isOn = false;
            Assert.False(SystemManager.Instance.CF2_LookJoyStickON);
            Assert.False(Active("CF2_LookJoyStick"));
            SystemSettingManager.Instance.LookJoyStickToggle.isOn = true;
            Assert.True(Active("CF2_LookJoyStick"));

            SystemManager sm = SystemManager.Instance;
            // Read as seconds of the day, 25200 is 7:00; skip moves it to 30600, 8:30, and flags
            // every AI for a time update.
            sm.GameTime = 25200f;
            Type("call ButtonNextTime ButtonSetting OnClickNextTime");
            Assert.Equal(30600f, sm.GameTime);
            Assert.All(sm.AItimeUpdate, Assert.True);
            int day = sm.day;
            // From 80000, past the last skip point, skip wraps to 7:00 of the next day and day
            // grows by one.
            sm.GameTime = 80000f;
            Type("call ButtonNextTime ButtonSetting OnClickNextTime");
            Assert.Equal(25200f, sm.GameTime);
            Assert.Equal(day + 1, sm.day);
        }

        // A13: the title button asks first; cancel stays in the game, confirm loads the title without the characters
        // made for the game.
        [Fact]
        public void BackToTitleAsksThenLoadsTheTitle()
        {
            // Starts at the title, and the 3 second run after ButtonStart lets the game scene load
            // fully so the menu exists.
            Start("Title");
            Type("call ButtonSetting ButtonSetting ButtonStart", "run 3");
            // The title button only opens a confirmation panel.
            Type(Menu, "call Canvas/CanvasGameSetting/ButtonBackToTitle ButtonSetting ButtonBackToTitleOnSystenSetting");
            Assert.True(Active("Canvas/CanvasBackToTitle"));
            // Cancel closes just that panel, and the game canvas stays.
            Type("call ButtonCancel ButtonSetting CloseThisWindow");
            Assert.False(Active("Canvas/CanvasBackToTitle"));
            Assert.True(Active("Canvas"));
            // Confirm plus a short run loads the title: TitleManager present, no SystemManager, no
            // spawned Player(Clone) in the list output, and time scale at 1.
            Type("call Canvas/CanvasGameSetting/ButtonBackToTitle ButtonSetting ButtonBackToTitleOnSystenSetting",
                "call ButtonTitle ButtonSetting ButtonTitle", "run 0.1");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<TitleManager>());
            Assert.Null(UnityEngine.Object.FindObjectOfType<SystemManager>());
            Assert.DoesNotContain("Player(Clone)", Type("list Player(Clone)"));
            Assert.Equal(1f, Time.timeScale);
        }

        // A15: the status sheet shows the player, pauses, and closes on its button.
        [Fact]
        public void StatusSheetShowsThePlayerAndClosesOnItsButton()
        {
            Start("wsimulator");
            // Money set on the played character's status is shown with the yen sign and no
            // separators.
            TownBoyStatus().Money = 1234;
            Type(Menu, "call ButtonStatus ButtonSetting OnClickStatus");
            Assert.True(Active("Canvas/CanvasStatus"));
            Assert.Equal("Character " + TownBoyStatus().ID, TextOf("textName"));
            Assert.Equal("￥1234", TextOf("textMoney"));
            // The relationship rows stay hidden on the player's own sheet.
            Assert.False(Active("textRelationshipTitle"));
            Assert.Equal(0f, Time.timeScale);
            // The close button is driven through ButtonSentakuSi with choice 0, and the short run
            // lets the close finish before time scale is checked.
            Type("call Canvas/CanvasStatus/ButtonClose ButtonSentakuSi OnSentakuPress 0", "run 0.1");
            Assert.False(Active("Canvas/CanvasStatus"));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Active("Canvas/SousaCanvas"));
        }

        /// <summary>
        /// Status of PlayerBoy, the character played in the wsimulator scene.
        /// </summary>
        static CharacterStatus TownBoyStatus()
        {
            return Find("PlayerBoy").GetComponent<CharacterStatus>();
        }

        // A15: another character's sheet: relationship by likability, the best-liked and most-hated names (a renamed
        // made character by its own name: index 8 is the first, 48 the second), the class, the language; and the
        // info counts of lovers, friends, popularity and enemies.
        [Fact]
        public void StatusSheetRulesAndInfoCounts()
        {
            Start("wsimulator");
            SystemManager sm = SystemManager.Instance;
            CharacterStatus boy = TownBoyStatus();
            CharacterStatus girl = Find("PlayerGirl").GetComponent<CharacterStatus>();
            CharacterStatus student = Find("Student17").GetComponent<CharacterStatus>();
            // p is the played character's ID, used as the index into every other character's
            // Likability array.
            int p = boy.ID;
            // NameChange makes the sheet show Name instead of the numbered default.
            boy.NameChange = true;
            boy.Name = "Taro";
            girl.NameChange = true;
            girl.Name = "Hanako";
            // likes and relations are paired by index: each likability value, written for the
            // player, must give the label at the same position; 150 and 100 share one label, so
            // 100 already falls in the top band.
            int[] likes = { 150, 100, 60, 30, 10, 0, -5, -15, -30 };
            string[] relations = { "恋人", "恋人", "親友", "友人", "知り合い", "他人", "ボコボコにしたい", "殺したい", "消したい" };
            for (int i = 0; i < likes.Length; i++)
            {
                student.Likability[p] = (short)likes[i];
                StatusManager.Instance.ShowStatus(student.gameObject);
                Assert.Equal(relations[i], TextOf("textRelationship"));
            }
            Assert.True(Active("textRelationshipTitle"));
            Assert.Equal("Character 17", TextOf("textName"));
            Assert.Equal("1-2", TextOf("textClassroom"));

            // The player's entry is cleared so that only entries 48 and 8 decide the best-liked
            // and most-hated names.
            student.Likability[p] = 0;
            student.Likability[48] = 120;
            student.Likability[8] = -40;
            StatusManager.Instance.ShowStatus(student.gameObject);
            // Indices 48 and 8 belong to the renamed girl and boy, so their own names appear.
            Assert.Equal("Hanako", TextOf("textLike"));
            Assert.Equal("Taro", TextOf("textHate"));
            // With 5 as the only liked entry and no negative one, the hate field is empty, and in
            // Japanese an unnamed character shows its numbered Japanese name.
            student.Likability[48] = 0;
            student.Likability[5] = 100;
            student.Likability[8] = 0;
            Localize.Instance.CurrentLanguage = "Japanese";
            StatusManager.Instance.ShowStatus(student.gameObject);
            Assert.Equal("キャラクター5", TextOf("textLike"));
            Assert.Equal("", TextOf("textHate"));
            Assert.Equal("キャラクター17", TextOf("textName"));

            // PopCalcBegin counts over everyone's liking of the player: one lover (120), one
            // friend (40), one enemy (-3) and popularity 2; Student17's entry is 0 at this point.
            girl.Likability[p] = 120;
            Find("Teacher_Eigo").GetComponent<CharacterStatus>().Likability[p] = 40;
            Find("Clerk0").GetComponent<CharacterStatus>().Likability[p] = -3;
            sm.PopCalcBegin();
            Assert.Equal("1", TextOf("Text_Lover"));
            Assert.Equal("1", TextOf("Text_Friend"));
            Assert.Equal("2", TextOf("Text_Pop"));
            Assert.Equal("1", TextOf("Text_Enemy"));
            // The processing message is shown on request, apart from the counts.
            CanvasInfoManager.Instance.MessageProcessingShow(true);
            Assert.True(Active("MessageProcessing"));
        }

        // A16: the map shows above the player with a mark for each enemy in battle, and closes back to the game.
        [Fact]
        public void MapShowsThePlayerAndEnemiesAndCloses()
        {
            Start("wsimulator");
            SystemManager sm = SystemManager.Instance;
            GameObject police = Find("Police0");
            // BattleCntAdd with true puts both police in battle, and the map draws one mark for
            // each such enemy.
            sm.BattleCntAdd(police, true);
            sm.BattleCntAdd(Find("Police1"), true);
            Type("call MapCamera MapCamera Show true");
            Assert.True(Active("MapCamera") && Active("Canvas/MapCanvas"));
            Assert.False(Active("Canvas/CF2_Canvas"));
            // The map camera sits 100 units above the played character and each mark 50 units
            // above its enemy; mark 0 belongs to Police0, the first one added.
            Assert.Equal(sm.m_Character.transform.position + new Vector3(0, 100, 0), MapCamera.Instance.transform.position);
            Assert.Equal(2, MapCamera.Instance.MarkEnemys.Count);
            Assert.Equal(police.transform.position + new Vector3(0, 50, 0), MapCamera.Instance.MarkEnemys[0].transform.position);

            Type("call ButtonCloseRadar ButtonSetting ButtonCloseRadar");
            Assert.False(Active("MapCamera") || Active("Canvas/MapCanvas"));
            Assert.True(Active("Canvas/CF2_Canvas") && Active("Canvas/SousaCanvas"));

            // Taking Police0 out of battle and showing the map again leaves one mark.
            sm.BattleCntAdd(police, false);
            MapCamera.Instance.Show(true);
            Assert.Single(MapCamera.Instance.MarkEnemys);
            // A frame step is needed before counting canvas children, so that marks dropped by the
            // new Show are gone from MapCanvas.
            Engine.Frame(0.02f);
            Assert.Single(Find("Canvas/MapCanvas").transform.Cast<Transform>(), t => t.name.StartsWith("MarkEnemy("));
        }

        // A17: share writes the capture and hands it to the share sheet with the hashtag of the language; the bug
        // report URL carries the app, version and free marks, and the English mark only in English.
        [Fact]
        public void ShareAndLinksCarryTheirParameters()
        {
            Start("wsimulator");
            // The capture is written to image.png in the test's save folder, which Play sets up as
            // the persistent data path.
            string printed = Printed(Menu, "call ScreenShotShare ScreenShotShare StartScreenShot");
            string image = System.IO.Path.Combine(SaveFolder, "image.png");
            Assert.True(File.Exists(image));
            // In the default language the hashtag after the space starts with an ASCII letter.
            Assert.Matches("SocialConnector.Share text=\" #[A-Za-z]", printed);
            Assert.Contains("image=\"" + Application.persistentDataPath + "/image.png\"", printed);
            Assert.True(Active("Canvas/SousaCanvas"));

            Localize.Instance.CurrentLanguage = "Japanese";
            printed = Printed("call ScreenShotShare ScreenShotShare StartScreenShot",
                "call ButtonBugReport ButtonSetting ButtonOpenURLBugReport https://example.com/report?app=");
            // After switching to Japanese the hashtag starts with a non-ASCII character instead.
            Assert.Matches("text=\" #[^\\x00-\\x7F]", printed);
            // Carriage returns are removed so the expected newline right after free=free matches
            // on any platform, which also proves that no lang mark is added in Japanese.
            Assert.Contains("OpenURL: https://example.com/report?app=" + Application.identifier + "&ver=" + Application.version + "&free=free\n", printed.Replace("\r", ""));
            Localize.Instance.CurrentLanguage = "English";
            printed = Printed("call ButtonBugReport ButtonSetting ButtonOpenURLBugReport https://example.com/r?a=",
                "call ButtonBugReport ButtonSetting ButtonOpenURL https://example.com/news");
            // In English the same report URL gets &lang=eng after the free mark, while
            // ButtonOpenURL passes its URL through unchanged.
            Assert.Contains("&free=free&lang=eng", printed);
            Assert.Contains("OpenURL: https://example.com/news", printed);
        }
    }
}
