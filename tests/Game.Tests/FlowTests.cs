using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The flow tests' base: the host's ad counter starts at 100 and is set back after each test; Console runs
    // typed lines and returns all they printed, the engine's log and errors included.
    public abstract class Flow : Play, IDisposable
    {
        protected Flow()
        {
            Unpaid();
        }

        static void Unpaid()
        {
            gamelib.GameApi.AdsCounter = 100;
        }

        protected string Console(params string[] lines)
        {
            TextWriter output = System.Console.Out, errors = System.Console.Error;
            var all = new StringWriter();
            System.Console.SetOut(all);
            System.Console.SetError(all);
            try
            {
                all.Write(Type(lines));
            }
            finally
            {
                System.Console.SetOut(output);
                System.Console.SetError(errors);
            }
            return all.ToString();
        }

        protected static Transform Face(GameObject character)
        {
            return character.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Head).Find("face");
        }

        public new void Dispose()
        {
            Unpaid();
            base.Dispose();
        }
    }

    public class FlowTests : Flow
    {
        // A4: a new game goes through LoadGameLaunch and Launch to the town; the default boy made there is the player
        // on the first day, and the maker is gone.
        [Fact]
        public void NewGameFromTitleReachesTheTownWithTheMadeBoyAsPlayer()
        {
            Start("Title", 0.2f);
            Assert.DoesNotContain("Exception", Console("call ButtonSetting ButtonSetting ButtonStart", "run 3"));

            SystemManager sm = SystemManager.Instance;
            GameObject player = sm.m_Character;
            Assert.Same(CharaMakeTPCManager.Instance.Characters[0], player);
            Assert.Equal("Boku(Player(Clone)", player.name);
            Assert.Equal("Player", player.tag);
            Assert.NotNull(Face(player));
            Assert.Equal("Kenta Mori", player.GetComponent<CharacterStatus>().Name);
            Assert.Equal("tamakiItokoBody(Player(Clone)", CharaMakeTPCManager.Instance.Characters[1].name);
            Assert.Equal(0, sm.day);
            Assert.False(LoadGameManager.Instance.LoadFlag);
            Assert.True(CharaMakeManager.Instance == null);
        }

        // A4 with a town dummy that has no GenericAction: the made boy still takes its place as the player.
        [Fact]
        public void NewGameHandsOverFromADummyWithoutGenericAction()
        {
            Start("Title", 0.2f);
            Engine.SceneBuilder = name =>
            {
                Player.Scenes.Build(name);
                if (name == "wsimulator") UnityEngine.Object.DestroyImmediate(GameObject.Find("PlayerBoy").GetComponent<Opsive.ThirdPersonController.Abilities.GenericAction>());
            };
            Assert.DoesNotContain("Exception", Console("call ButtonSetting ButtonSetting ButtonStart", "run 3"));
            Assert.Same(CharaMakeTPCManager.Instance.Characters[0], SystemManager.Instance.m_Character);
        }

        // A4 from A7: the characters made in CharaMake (the girl's costume, the boy's hair and name) are the town's.
        [Fact]
        public void StartFromCharaMakeTakesTheMadeCharactersToTheTown()
        {
            Start("Title", 0.2f);
            string printed = Console("call ButtonSetting ButtonSetting ButtonAvator", "run 1",
                "call ButtonSetting ButtonSetting ButtonShowUnlockCloth 1",
                "call ButtonSetting ButtonSetting ButtonChangeGender",
                "call ButtonSetting ButtonSetting ButtonChangeHair",
                "call ButtonSetting ButtonSetting ButtonShowUnlockHair 1",
                "call CharaMakeManager CharaMakeManager SetName Taro",
                "call ButtonSetting ButtonSetting ButtonStartFromCharaMake", "run 3");
            Assert.DoesNotContain("Exception", printed);

            GameObject player = SystemManager.Instance.m_Character;
            Assert.Equal("Boku(Player(Clone)", player.name);
            Assert.Equal("Taro", player.GetComponent<CharacterStatus>().Name);
            Assert.NotNull(Face(player).Find("HairBoy1(Clone)"));
            GameObject girl = CharaMakeTPCManager.Instance.Characters[1];
            Assert.Equal("MobGirlGymCloth(Player(Clone)", girl.name);
            Assert.Equal("Character 1", girl.tag);
            Assert.Equal(0, SystemManager.Instance.day);
        }
    }
}
