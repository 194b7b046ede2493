using System.Collections.Generic;
using System.Linq;
using Opsive.ThirdPersonController.UI;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // Issue 7: title system settings (A2), language (A3), sound (A19), messages (A20).
    public class SettingsTests : Play
    {
        static string TextOf(string path)
        {
            return Find(path).GetComponent<Text>().text;
        }

        // A2: the volumes and the language chosen on the title are saved on close and come back at the next start.
        [Fact]
        public void TitleSettingsAreSavedOnCloseAndComeBackAtTheNextStart()
        {
            Start("Title");
            Type("call ButtonSystem ButtonSetting ButtonShowSystemSettingOnTitle true");
            Assert.True(Find("Canvas/CanvasSystem").activeSelf);
            Assert.Equal(0.7f, The<Slider>("SliderBGM").value);
            Type("call SliderBGM SliderSetting OnSlideBGM 0.25", "call SliderVoice SliderSetting OnSlideVoice 0.5",
                "call Button_Language ButtonSetting ButtonChangeLanguage",
                "call ButtonClose ButtonSetting ButtonShowSystemSettingOnTitle false");
            Assert.False(Find("Canvas/CanvasSystem").activeSelf);

            Engine.Reset();
            Start("Title");
            Assert.Equal(0.25f, SoundManager.Instance.volume.bgm);
            Assert.Equal(0.5f, SoundManager.Instance.volume.voice);
            Assert.Equal(1f, SoundManager.Instance.volume.se);
            Assert.Equal("Japanese", Localize.Instance.CurrentLanguage);
            Assert.Equal("設定", TextOf("Canvas/ButtonSystem/Text"));
            Type("call ButtonSystem ButtonSetting ButtonShowSystemSettingOnTitle true");
            Assert.Equal(0.25f, The<Slider>("SliderBGM").value);
        }

        // A2: a change left without closing the panel is not saved.
        [Fact]
        public void TitleSettingsLeftOpenAreNotSaved()
        {
            Start("Title");
            Type("call ButtonSystem ButtonSetting ButtonShowSystemSettingOnTitle true", "call SliderSE SliderSetting OnSlideSE 0.1",
                "call Button_Language ButtonSetting ButtonChangeLanguage");
            Engine.Reset();
            Start("Title");
            Assert.Equal(1f, SoundManager.Instance.volume.se);
            Assert.Equal("English", Localize.Instance.CurrentLanguage);
        }

        // A3: the language button switches both ways and redraws the labels; lookups fall back to the key.
        [Fact]
        public void LanguageButtonSwitchesAndRedrawsTheLabels()
        {
            Start("Title");
            Assert.Equal("Setting", TextOf("Canvas/ButtonSystem/Text"));
            Type("call ButtonSystem ButtonSetting ButtonShowSystemSettingOnTitle true", "call Button_Language ButtonSetting ButtonChangeLanguage");
            Assert.Equal("Language:Japanese", TextOf("Canvas/CanvasSystem/Button_Language/Text"));
            Assert.Equal("設定", TextOf("Canvas/ButtonSystem/Text"));
            Assert.Equal("ロード", TextOf("Canvas/LoadButton/Text"));
            Assert.Equal("スタート", Localize.Instance.FindKey("Start"));
            Assert.Equal("Nothing like it", Localize.Instance.FindKey("Nothing like it"));
            Type("call Button_Language ButtonSetting ButtonChangeLanguage");
            Assert.Equal("Language:English", TextOf("Canvas/CanvasSystem/Button_Language/Text"));
            Assert.Equal("Setting", TextOf("Canvas/ButtonSystem/Text"));
        }

        // A3: each Find* reads its own table; only "Japanese" picks the Japanese column; a blank cell or a missing key
        // gives the key; the first of two equal keys wins; any other language button state goes to English.
        [Fact]
        public void EveryLookupReadsItsOwnTableWithFallbackToTheKey()
        {
            Start("Title");
            Localize l = Localize.Instance;
            string[] tables = { "chat", "Name", "Damage", "Die", "shop", "Aisatu" };
            foreach (string t in tables)
            {
                Kit.Set(l, t, new[] { Row("k", t + "-en", t + "-ja"), Row("blank", "", ""), Row("k", "second", "second") });
            }
            var finds = new Dictionary<string, System.Func<string, string>>
            {
                { "chat", l.FindChat }, { "Name", l.FindName }, { "Damage", l.FindDamage }, { "Die", l.FindDie },
                { "shop", l.FindShop }, { "Aisatu", l.FindAisatu }
            };
            foreach (var f in finds)
            {
                l.CurrentLanguage = "French";
                Assert.Equal(f.Key + "-en", f.Value("k"));
                l.CurrentLanguage = "Japanese";
                Assert.Equal(f.Key + "-ja", f.Value("k"));
                Assert.Equal("blank", f.Value("blank"));
                Assert.Equal("none", f.Value("none"));
            }
            Assert.Equal("k", l.FindKey("k"));
            l.CurrentLanguage = "French";
            Type("call ButtonSystem ButtonSetting ButtonShowSystemSettingOnTitle true", "call Button_Language ButtonSetting ButtonChangeLanguage");
            Assert.Equal("English", l.CurrentLanguage);
        }

        static Localize.Word Row(string key, string english, string japanese)
        {
            return new Localize.Word { Key = key, English = english, Japanese = japanese };
        }

        // A19: the title BGM plays by name; SE requests queue once each and play one a frame; volume and mute reach
        // every source; an unknown clip name is an error and plays nothing.
        [Fact]
        public void SoundPlaysByNameThroughTheQueuesWithVolumeAndMute()
        {
            Start("Title");
            SoundManager sound = SoundManager.Instance;
            AudioSource[] sources = sound.GetComponents<AudioSource>();
            Assert.Equal(17, sources.Length);
            Assert.Equal("audiostock_95964s", sources[0].clip.name);
            Assert.True(sources[0].isPlaying);

            Assert.Contains("called SoundManager.PlaySe", Type("call SoundManager SoundManager PlaySe hit1"));
            sound.PlaySe("hit1");
            sound.PlaySe("buis");
            Engine.Frame(0.02f);
            Assert.Equal("hit1", sources[1].clip.name);
            Engine.Frame(0.02f);
            Assert.Equal("buis", sources[1].clip.name);
            Engine.Frame(0.02f);
            Assert.Equal("buis", sources[1].clip.name);

            Assert.StartsWith("error:", Type("call SoundManager SoundManager PlaySe no_such_clip"));
            sound.PlayVoice(0);
            Engine.Frame(0.02f);
            Assert.All(sources.Skip(9), s => Assert.Null(s.clip));

            sound.volume.se = 0.3f;
            sound.volume.voice = 0.4f;
            sound.volume.mute = true;
            Engine.Frame(0.02f);
            Assert.All(sources, s => Assert.True(s.mute));
            Assert.All(sources.Skip(1).Take(8), s => Assert.Equal(0.3f, s.volume));
            Assert.All(sources.Skip(9), s => Assert.Equal(0.4f, s.volume));
            Assert.Equal(0.7f, sources[0].volume);

            sound.PlaySeLoop("bukimiC");
            Assert.True(sources[1].loop && sources[1].isPlaying);
            sound.PlaySe("fireboo1");
            sound.StopSe();
            Engine.Frame(0.02f);
            Assert.All(sources.Skip(1).Take(8), s => Assert.False(s.isPlaying));
            sound.StopBgm();
            Assert.Null(sources[0].clip);
        }

        // A19: a hard hit on a prop plays its sound and puts it away later; a soft one does nothing.
        [Fact]
        public void PropSoundsOnAHardHitOnly()
        {
            Start("wsimulator");
            ColliderSound prop = The<ColliderSound>("TrashCan");
            Type("hit TrashCan PlayerGirl 4");
            Assert.False(prop.IsInvoking("DestroyObj"));
            Type("hit TrashCan PlayerGirl 5");
            Assert.True(prop.IsInvoking("DestroyObj"));
            Engine.Frame(0.02f);
            Assert.Equal("hit1", SoundManager.Instance.GetComponents<AudioSource>()[1].clip.name);
        }

        // A20: the popup shows its text and hides after its time, also while the game is paused; the message line
        // keeps the last three lines, hides after its time and is kept longer by MessageTimePlus.
        [Fact]
        public void MessagesShowAndHideInTime()
        {
            Start("wsimulator");
            CanvasSystemMassageManager popup = CanvasSystemMassageManager.Instance;
            popup.Show("Saving", 1f);
            Assert.True(popup.gameObject.activeSelf);
            Assert.Equal("Saving", popup.textMes.text);
            Time.timeScale = 0f;
            Engine.Run(0.9f);
            Assert.True(popup.gameObject.activeSelf);
            Engine.Run(0.2f);
            Assert.False(popup.gameObject.activeSelf);
            Time.timeScale = 1f;

            // The save manager's hint comes at one second and is kept three seconds longer by MessageTimePlus.
            SystemManager sm = SystemManager.Instance;
            sm.MessageShowTime = 0.5f;
            Engine.Run(1.2f);
            Assert.True(Find("Canvas/MessageBoard").activeSelf);
            Assert.Contains("ひまわり組", TextOf("Canvas/MessageBoard/MessageText"));
            Engine.Run(2.5f);
            Assert.True(Find("Canvas/MessageBoard").activeSelf);
            for (int i = 0; i < 100 && Find("Canvas/MessageBoard").activeSelf; i++) Engine.Run(0.1f);
            Assert.False(Find("Canvas/MessageBoard").activeSelf);
            Assert.Equal("", TextOf("Canvas/MessageBoard/MessageText"));
            foreach (string m in new[] { "one", "two", "three", "four" }) sm.MessageAdd(m);
            Assert.True(Find("Canvas/MessageBoard").activeSelf);
            Assert.Equal("two\nthree\nfour", TextOf("Canvas/MessageBoard/MessageText"));
        }

        // A20: a speech bubble over a character shows its name and text for its time; the same character keeps its
        // bubble, others take the next one; no character, no bubble.
        [Fact]
        public void SpeechBubblesGoOverTheirCharacters()
        {
            Start("wsimulator");
            SystemManager sm = SystemManager.Instance;
            GameObject girl = Find("PlayerGirl");
            sm.ChatNewText(girl, "Hello");
            ChatHP_UI first = sm.ChatUI.Single(u => u.m_Character == girl);
            Assert.True(first.gameObject.activeSelf);
            Assert.Equal("PlayerGirl", first.NameText.text);
            Assert.Equal("Hello", first.ChatText.text);
            Assert.Equal(first.ChatVisibleTimeMax, first.ChatVisibleTime);

            sm.ChatNewText(girl, "Again", 0.5f, 4f, 3f);
            Assert.Single(sm.ChatUI, u => u.m_Character == girl);
            Assert.Equal("Again", first.ChatText.text);
            Assert.Equal(3f, first.ChatVisibleTime);
            sm.ChatNewText(Find("PlayerBoy"), "Hi");
            Assert.Equal(2, sm.ChatUI.Count(u => u.m_Character != null));
            sm.ChatNewText(null, "nobody");
            Assert.Equal(2, sm.ChatUI.Count(u => u.m_Character != null));
            Engine.Run(3.2f);
            Assert.Equal("", first.NameText.text);

            // Beside the player but out of the picture: the subtitle line instead of the bubble; farther: neither.
            Type("call PlayerGirl RigidbodyCharacterController SetPosition 3.5,0,-1.5");
            sm.ChatNewText(girl, "Over here", 0.5f, 4f, 3f);
            Engine.Run(1f);
            Assert.Equal("Over here", TextOf("Canvas/ChatUI0Jimaku"));
            Assert.NotEqual(new Vector3(0, -500, 0), Find("Canvas/ChatUI0Jimaku").transform.position);
            Type("call PlayerGirl RigidbodyCharacterController SetPosition 6,0,-1.5", "run 1");
            Assert.Equal(new Vector3(0, -500, 0), Find("Canvas/ChatUI0Jimaku").transform.position);
        }

        // A20: on a world-space canvas a bubble keeps its place and turns to face the camera.
        [Fact]
        public void ABubbleOnAWorldSpaceCanvasFacesTheCamera()
        {
            Start("wsimulator");
            The<Canvas>("Canvas").renderMode = RenderMode.WorldSpace;
            SystemManager.Instance.ChatNewText(Find("PlayerGirl"), "Hello");
            Transform bubble = SystemManager.Instance.ChatUI.Single(u => u.m_Character == Find("PlayerGirl")).transform;
            Vector3 at = bubble.position;
            Engine.Run(0.2f);
            Assert.Equal(at, bubble.position);
            Assert.True(Vector3.Angle(bubble.forward, Camera.main.transform.position - at) < 1f);
        }
    }
}
