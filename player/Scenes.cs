/*
 * Builds the player's scenes in code. Install registers Build as Engine's scene builder. Build
 * maps a scene name to the methods that create that scene's objects and then calls Kit.Activate.
 * Load installs the builder and loads a named scene at once. The "wsimulator" scene is assembled
 * from six town parts, in a fixed order. Title creates the title managers, localization tables,
 * canvas and volume sliders, and hands them to TitleManager.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Player
{
    // The scenes the scripts load by name, written as code: the real classes of src/ with their inspector values,
    // art as blank placeholders. One method a scene.
    public static partial class Scenes
    {
        public static void Install()
        {
            // Replaces any earlier builder, so calling this more than once is harmless.
            Engine.SceneBuilder = Build;
        }

        // Builds a scene at once (the player's first scene, and the tests' starting point).
        public static void Load(string name)
        {
            // Install runs first, so LoadNow has a builder even if nothing installed one before.
            Install();
            Engine.LoadNow(name);
        }

        public static void Build(string name)
        {
            // An unknown name throws ArgumentException, and Kit.Activate is then skipped.
            switch (name)
            {
                case "Title": Title(); break;
                case "CharaMake": CharaMake(); break;
                case "LoadGameLaunch": LoadGameLaunch(); break;
                case "Launch": Launch(); break;
                // The town parts run in this order on one scene. A partial method with no
                // implementing declaration is dropped together with its call.
                case "wsimulator":
                    Town();
                    TownMenus();
                    TownSaves();
                    TownShops();
                    TownLife();
                    TownEvents();
                    break;
                default: throw new ArgumentException("no scene " + name);
            }
            // Runs once after any known scene has been built.
            Kit.Activate();
        }

        // Each scene and each part of the town is written in its own file (Scenes.<Name>.cs).
        static partial void CharaMake();
        static partial void LoadGameLaunch();
        static partial void Launch();
        static partial void Town();
        static partial void TownMenus();
        static partial void TownSaves();
        static partial void TownShops();
        static partial void TownLife();
        static partial void TownEvents();

        // The title: start, load, character making, system settings (volumes, language), links.
        static void Title()
        {
            // Unity's Camera.main finds a camera by the "MainCamera" tag.
            Kit.Obj<Camera>("Main Camera").gameObject.tag = "MainCamera";
            SoundManager sound = Kit.Obj<SoundManager>("SoundManager");
            sound.m_AudioMixer = new AudioMixer();
            Localize localize = Kit.Obj<Localize>("Localize");
            // Each Row holds a key with its English and Japanese text; for example, "Setting"
            // shows "Setting" or "設定".
            Kit.Set(localize, "word", new[]
            {
                Row("Start", "Start", "スタート"), Row("Load", "Load", "ロード"), Row("Setting", "Setting", "設定")
            });
            // These tables get empty arrays rather than staying null.
            foreach (string table in new[] { "chat", "Name", "Damage", "Die", "shop", "Aisatu" }) Kit.Set(localize, table, new Localize.Word[0]);
            Kit.Obj<LoadGameManager>("LoadGameManager");
            Kit.Obj<URLManager>("URLManager");
            Kit.Obj<DestroyManager>("DestroyManager");

            GameObject canvas = Kit.Ui<Canvas>("Canvas", null).gameObject;
            Text ver = Kit.Ui<Text>("VerText", canvas);
            GameObject load = Kit.Button("LoadButton", canvas, null, "Load").gameObject;
            GameObject review = Kit.Button("ReviewButton", canvas, null, "Review").gameObject;
            GameObject system = Kit.Ui<Image>("CanvasSystem", canvas, false).gameObject;
            Slider[] sliders = new Slider[3];
            string[] names = { "SliderBGM", "SliderSE", "SliderVoice" };
            // Index order binds each slider: 0 is BGM, 1 is SE and 2 is Voice. The names array
            // must keep that order, and every slider starts at 1.
            for (int i = 0; i < 3; i++)
            {
                sliders[i] = Kit.Ui<Slider>(names[i], system);
                sliders[i].value = 1f;
                SliderSetting setting = sliders[i].gameObject.AddComponent<SliderSetting>();
                if (i == 0) sliders[i].onValueChanged.AddListener(setting.OnSlideBGM);
                if (i == 1) sliders[i].onValueChanged.AddListener(setting.OnSlideSE);
                if (i == 2) sliders[i].onValueChanged.AddListener(setting.OnSlideVoice);
            }

            // Sliders and CanvasSystem are set as public fields, while the other references go
            // through Kit.Set by field name.
            TitleManager title = Kit.Obj<TitleManager>("TitleManager");
            title.Sliders = sliders;
            title.CanvasSystem = system;
            Kit.Set(title, "VerText", ver);
            Kit.Set(title, "LoadButton", load);
            Kit.Set(title, "ReviewButton", review);
            TitleMenus();
            TitleAds();
        }

        static Localize.Word Row(string key, string english, string japanese)
        {
            return new Localize.Word { Key = key, English = english, Japanese = japanese };
        }
    }
}
