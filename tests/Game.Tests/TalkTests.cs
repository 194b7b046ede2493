using System.Linq;
using Opsive.ThirdPersonController.UI;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // B7: talking to an NPC through the talk menu (TalkManager) and its "talk" sub-menu (SentakuManager).
    public class TalkTests : Play
    {
        CharacterStatus Player { get { return SystemManager.Instance.m_CharacterStatus; } }

        // Opens the talk menu with the clerk of the convenience store and presses a choice.
        CharacterStatus TalkTo(string npc, int like)
        {
            CharacterStatus partner = The<CharacterStatus>(npc);
            partner.Likability[Player.ID] = (short)like;
            TalkManager.Instance.ShowTalk(partner.gameObject);
            Engine.Run(0.1f);
            return partner;
        }

        void Press(string canvas, int choice)
        {
            Type("call " + canvas + " ButtonSentakuSi OnSentakuPress " + choice, "run 0.1");
        }

        static string Said(CharacterStatus who)
        {
            ChatHP_UI ui = SystemManager.Instance.ChatUI.FirstOrDefault(u => u.m_Character == who.gameObject);
            return ui == null ? null : ui.ChatText.text;
        }

        [Fact]
        public void Explore()
        {
            Start("wsimulator");
            CharacterStatus clerk = TalkTo("Clerk0", 0);
            Assert.True(Find("Canvas/TalkCanvas").activeSelf);
            Press("TalkCanvas", 1);
            Assert.Equal("Hi.", Said(clerk));
            Assert.False(Find("Canvas/TalkCanvas").activeSelf);

            TalkTo("Clerk0", 10);
            Press("TalkCanvas", 1);
            Assert.Equal("你好!", Said(clerk));
            Assert.Equal(11, clerk.Likability[Player.ID]);
            Assert.Equal(1, Player.Likability[clerk.ID]);

            TalkTo("Clerk0", -50);
            Press("TalkCanvas", 4);
            System.Console.WriteLine("apologize: " + Said(clerk) + " like " + clerk.Likability[Player.ID]);
            TalkTo("Clerk0", 20);
            Press("TalkCanvas", 2);
            System.Console.WriteLine("comeon: " + Said(clerk) + " mode " + clerk.GetComponent<CharacterAI>().isMoveMode);
            TalkTo("Clerk0", 20);
            Press("TalkCanvas", 5);
            System.Console.WriteLine("wait: " + Said(clerk) + " mode " + clerk.GetComponent<CharacterAI>().isMoveMode);
            TalkTo("Clerk0", 80);
            Press("TalkCanvas", 7);
            System.Console.WriteLine("kiss: " + Said(clerk) + " like " + clerk.Likability[Player.ID]);
            Engine.Run(6f);
            TalkTo("Clerk0", 20);
            Press("TalkCanvas", 8);
            System.Console.WriteLine("status: " + Find("Canvas/CanvasStatus").activeSelf + " " + Type("get textName Text text"));
            Engine.Run(0.5f);
            TalkTo("Clerk0", 20);
            Press("TalkCanvas", 6);
            System.Console.WriteLine("talk: " + string.Join(",", TalkManager.Instance.TalkList) + " sentaku " + SentakuManager.Instance.enabled + " canvas " + Find("Canvas/SentakusiCanvas").activeSelf);
            Press("SentakusiCanvas", 1);
            System.Console.WriteLine("talk1: " + Said(clerk) + " like " + clerk.Likability[Player.ID]);
            TalkTo("Clerk3", 20);
            Press("TalkCanvas", 9);
            System.Console.WriteLine("other: " + Said(The<CharacterStatus>("Clerk3")) + " money " + Player.Money + " " + Type("get MessageText Text text"));
        }
    }
}
